// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing
{
    public interface IAppointedConcept : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        IConcept Concept { get; }
        IConceptAppointer ConceptAppointer { get; }
        int Position { get; set; }
        bool IsDisabled { get; set; }
        bool IsPredefined { get; }
        bool IsMandatory { get; set; }
        bool IsInheritable { get; set; }
        IOverlappedAppointedConcept GetOverlappedAppointedConcept(IConceptAppointer conceptAppointer);
    }

    public interface IConceptAppointer : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        IModelCollection<IConcept> Concepts { get; }
        IModelCollection<IAppointedConcept> AppointedConcepts { get; }
        IModelCollection<IAppointedConcept> AllAppointedConcepts { get; }
        IModelCollection<IAppointedConcept> EffectiveAppointedConcepts { get; }
        IConceptAppointer SuperAppointer { get; }
        IModelCollection<IConceptAppointer> SubAppointers { get; }
        bool IsReverseOrder { get; set; }
        IAppointedConcept AddConcept(IConcept concept);
        bool RemoveConcept(IConcept concept);
        IAppointedConcept GetAppointedConcept(IConcept concept);
        IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept);
    }

    public interface IOverlappedAppointedConcept : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        IAppointedConcept AppointedConcept { get; }
        IConceptAppointer ConceptAppointer { get; }
        bool IsDisabled { get; set; }
    }

    // A concept appointed by an appointer, with the settings of that appointment.
    public class AppointedConcept : ModelObject, IAppointedConcept
    {
        private int _position;
        private bool _isDisabled;
        private bool _isMandatory;
        private bool _isInheritable = true;

        private readonly ConceptAppointing _appointing;

        public AppointedConcept(ConceptAppointing appointing, IConcept concept, bool isPredefined = false)
            : base(appointing.Appointer.Registry, "AppointedConcept")
        {
            _appointing = appointing;
            ConceptAppointer = (IConceptAppointer)appointing.Appointer;
            Concept = concept;
            IsPredefined = isPredefined;
            StorageType = appointing.Appointer.StorageType;
            _position = appointing.AppointedConcepts.Count;
        }

        public IConcept Concept { get; }
        public IConceptAppointer ConceptAppointer { get; }
        public bool IsPredefined { get; }
        public int Position { get => _position; set => Set(ref _position, value); }
        public bool IsDisabled { get => _isDisabled; set => Set(ref _isDisabled, value); }
        public bool IsMandatory { get => _isMandatory; set => Set(ref _isMandatory, value); }
        public bool IsInheritable { get => _isInheritable; set => Set(ref _isInheritable, value); }

        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IConceptAppointer conceptAppointer) =>
            conceptAppointer?.GetOverlappedAppointedConcept(this);

        // Every change of an appointment changes what the appointer and those below it give.
        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            Changed(name);
            _appointing.Refresh();
        }
    }

    // An appointment inherited from a super-appointer, as a sub-appointer overrides it.
    public class OverlappedAppointedConcept : ModelObject, IOverlappedAppointedConcept
    {
        private readonly ConceptAppointing _appointing;
        private bool _isDisabled;

        public OverlappedAppointedConcept(ConceptAppointing appointing, IAppointedConcept appointedConcept)
            : base(appointing.Appointer.Registry, "OverlappedAppointedConcept")
        {
            _appointing = appointing;
            ConceptAppointer = (IConceptAppointer)appointing.Appointer;
            AppointedConcept = appointedConcept;
            StorageType = appointing.Appointer.StorageType;
        }

        public IAppointedConcept AppointedConcept { get; }
        public IConceptAppointer ConceptAppointer { get; }

        public bool IsDisabled
        {
            get => _isDisabled;
            set
            {
                _isDisabled = value;
                Changed(nameof(IsDisabled));
                _appointing.Refresh();
            }
        }
    }

    // What an object that appoints concepts (a catalog, a group, ...) keeps: it holds one of these and hands its
    // IConceptAppointer members to it. Its own appointments come first in all appointments, then the inheritable
    // ones of the super-appointer; the effective ones are those not disabled here. The appointer calls Refresh
    // when its place in the hierarchy changes and RemoveAll when it is deleted.
    public class ConceptAppointing
    {
        private static readonly ConditionalWeakTable<IConceptAppointer, ConceptAppointing> Appointings = new ConditionalWeakTable<IConceptAppointer, ConceptAppointing>();
        private readonly Func<IConceptAppointer> _superAppointer;
        private readonly Func<IEnumerable<IConceptAppointer>> _subAppointers;
        private readonly ModelCollection<IAppointedConcept> _appointedConcepts;
        private readonly ModelCollection<IAppointedConcept> _allAppointedConcepts;
        private readonly ModelCollection<IAppointedConcept> _effectiveAppointedConcepts;
        private readonly ModelCollection<IConcept> _concepts;
        private readonly List<OverlappedAppointedConcept> _overlapped = new List<OverlappedAppointedConcept>();
        private bool _isReverseOrder;

        public ConceptAppointing(ModelObject appointer, Func<IConceptAppointer> superAppointer, Func<IEnumerable<IConceptAppointer>> subAppointers)
        {
            Appointer = appointer;
            _superAppointer = superAppointer;
            _subAppointers = subAppointers;
            _appointedConcepts = new ModelCollection<IAppointedConcept>(appointer.SubscriptionsManager);
            _allAppointedConcepts = new ModelCollection<IAppointedConcept>(appointer.SubscriptionsManager);
            _effectiveAppointedConcepts = new ModelCollection<IAppointedConcept>(appointer.SubscriptionsManager);
            _concepts = new ModelCollection<IConcept>(appointer.SubscriptionsManager);
            Appointings.AddOrUpdate((IConceptAppointer)appointer, this);
            RefreshOwn();
        }

        public ModelObject Appointer { get; }
        public IModelCollection<IAppointedConcept> AppointedConcepts => _appointedConcepts;
        public IModelCollection<IAppointedConcept> AllAppointedConcepts => _allAppointedConcepts;
        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts => _effectiveAppointedConcepts;
        public IModelCollection<IConcept> Concepts => _concepts;

        public bool IsReverseOrder
        {
            get => _isReverseOrder;
            set
            {
                _isReverseOrder = value;
                Refresh();
            }
        }

        // A concept is appointed here once; appointing it again gives the same appointment.
        public IAppointedConcept AddConcept(IConcept concept)
        {
            if (concept == null || !concept.IsAlive)
            {
                throw new ArgumentException("A live concept is needed.", nameof(concept));
            }
            var appointedConcept = _appointedConcepts.FirstOrDefault(item => item.Concept == concept);
            if (appointedConcept != null)
            {
                return appointedConcept;
            }
            appointedConcept = new AppointedConcept(this, concept);
            _appointedConcepts.Assign(_appointedConcepts.Append(appointedConcept));
            (concept as Concept)?.AppointerChanged((IConceptAppointer)Appointer, true);
            Refresh();
            return appointedConcept;
        }

        public bool RemoveConcept(IConcept concept)
        {
            var appointedConcept = _appointedConcepts.FirstOrDefault(item => item.Concept == concept);
            if (appointedConcept == null)
            {
                return false;
            }
            _appointedConcepts.Assign(_appointedConcepts.Where(item => item != appointedConcept));
            (concept as Concept)?.AppointerChanged((IConceptAppointer)Appointer, false);
            ((ModelObject)appointedConcept).Delete();
            Refresh();
            return true;
        }

        public IAppointedConcept GetAppointedConcept(IConcept concept) => _allAppointedConcepts.FirstOrDefault(item => item.Concept == concept);

        // Only an appointment inherited from above can be overlapped here; the overlap is made when first asked for.
        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
        {
            if (appointedConcept == null || appointedConcept.ConceptAppointer == Appointer || !_allAppointedConcepts.Contains(appointedConcept))
            {
                return null;
            }
            var overlapped = _overlapped.FirstOrDefault(item => item.AppointedConcept == appointedConcept);
            if (overlapped == null)
            {
                overlapped = new OverlappedAppointedConcept(this, appointedConcept);
                _overlapped.Add(overlapped);
            }
            return overlapped;
        }

        public void Refresh()
        {
            RefreshOwn();
            foreach (var subAppointer in _subAppointers() ?? Enumerable.Empty<IConceptAppointer>())
            {
                if (Appointings.TryGetValue(subAppointer, out var subAppointing))
                {
                    subAppointing.Refresh();
                }
            }
        }

        private void RefreshOwn()
        {
            _overlapped.RemoveAll(item => !item.AppointedConcept.IsAlive);
            var own = _appointedConcepts.OrderBy(item => item.Position).ToList();
            var inherited = _superAppointer()?.AllAppointedConcepts.Where(item => item.IsInheritable && !own.Any(mine => mine.Concept == item.Concept))
                ?? Enumerable.Empty<IAppointedConcept>();
            var all = own.Concat(inherited).ToList();
            if (_isReverseOrder)
            {
                all.Reverse();
            }
            _allAppointedConcepts.Assign(all);
            _effectiveAppointedConcepts.Assign(all.Where(item => !item.IsDisabled && !_overlapped.Any(over => over.AppointedConcept == item && over.IsDisabled)));
            _concepts.Assign(_effectiveAppointedConcepts.Select(item => item.Concept));
        }

        // The target appoints the concepts that the source appoints itself, in their order and with their flags.
        public static void CopyAppointments(IConceptAppointer source, IConceptAppointer target)
        {
            foreach (var appointedConcept in source.AppointedConcepts.OrderBy(item => item.Position).ToList())
            {
                var copy = target.AddConcept(appointedConcept.Concept);
                copy.IsDisabled = appointedConcept.IsDisabled;
                copy.IsMandatory = appointedConcept.IsMandatory;
                copy.IsInheritable = appointedConcept.IsInheritable;
            }
        }

        public void RemoveAll()
        {
            foreach (var appointedConcept in _appointedConcepts.ToList())
            {
                RemoveConcept(appointedConcept.Concept);
            }
        }
    }

    // A model object that appoints concepts by itself: no appointer stands above or below it.
    public abstract class ConceptlessAppointer : ModelObject, IConceptAppointer
    {
        protected ConceptlessAppointer(CommonModelRegistry registry, string kind, Guid? id = null) : base(registry, kind, id) { }

        private ConceptAppointing _appointing;
        private ConceptAppointing Appointing => _appointing ??= new ConceptAppointing(this, () => null, Enumerable.Empty<IConceptAppointer>);

        IModelCollection<IConcept> IConceptAppointer.Concepts => Appointing.Concepts;
        IModelCollection<IAppointedConcept> IConceptAppointer.AppointedConcepts => Appointing.AppointedConcepts;
        IModelCollection<IAppointedConcept> IConceptAppointer.AllAppointedConcepts => Appointing.AllAppointedConcepts;
        IModelCollection<IAppointedConcept> IConceptAppointer.EffectiveAppointedConcepts => Appointing.EffectiveAppointedConcepts;
        IConceptAppointer IConceptAppointer.SuperAppointer => null;
        IModelCollection<IConceptAppointer> IConceptAppointer.SubAppointers => new ModelCollection<IConceptAppointer>(SubscriptionsManager);
        bool IConceptAppointer.IsReverseOrder { get => Appointing.IsReverseOrder; set => Appointing.IsReverseOrder = value; }
        IAppointedConcept IConceptAppointer.AddConcept(IConcept concept) => Appointing.AddConcept(concept);
        bool IConceptAppointer.RemoveConcept(IConcept concept) => Appointing.RemoveConcept(concept);
        IAppointedConcept IConceptAppointer.GetAppointedConcept(IConcept concept) => Appointing.GetAppointedConcept(concept);
        IOverlappedAppointedConcept IConceptAppointer.GetOverlappedAppointedConcept(IAppointedConcept appointedConcept) => Appointing.GetOverlappedAppointedConcept(appointedConcept);
    }
}
