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

        public AppointedConcept(ConceptAppointer conceptAppointer, IConcept concept, bool isPredefined = false)
            : base(conceptAppointer.Registry, "AppointedConcept")
        {
            ConceptAppointer = conceptAppointer;
            Concept = concept;
            IsPredefined = isPredefined;
            StorageType = conceptAppointer.StorageType;
            _position = conceptAppointer.AppointedConcepts.Count;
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
            ((ConceptAppointer)ConceptAppointer).Refresh();
        }
    }

    // An appointment inherited from a super-appointer, as a sub-appointer overrides it.
    public class OverlappedAppointedConcept : ModelObject, IOverlappedAppointedConcept
    {
        private bool _isDisabled;

        public OverlappedAppointedConcept(ConceptAppointer conceptAppointer, IAppointedConcept appointedConcept)
            : base(conceptAppointer.Registry, "OverlappedAppointedConcept")
        {
            ConceptAppointer = conceptAppointer;
            AppointedConcept = appointedConcept;
            StorageType = conceptAppointer.StorageType;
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
                ((ConceptAppointer)ConceptAppointer).Refresh();
            }
        }
    }

    // Base of the objects that appoint concepts (catalogs, groups and others). Its own appointments come
    // first in all appointments, then the inheritable ones of the super-appointer; the effective ones are
    // those not disabled here. A derived appointer gives its place in the hierarchy and calls Refresh when
    // that place changes.
    public abstract class ConceptAppointer : ModelObject, IConceptAppointer
    {
        private readonly ModelCollection<IAppointedConcept> _appointedConcepts;
        private readonly ModelCollection<IAppointedConcept> _allAppointedConcepts;
        private readonly ModelCollection<IAppointedConcept> _effectiveAppointedConcepts;
        private readonly ModelCollection<IConcept> _concepts;
        private readonly List<OverlappedAppointedConcept> _overlapped = new List<OverlappedAppointedConcept>();
        private bool _isReverseOrder;

        protected ConceptAppointer(CommonModelRegistry registry, string kind, Guid? id = null) : base(registry, kind, id)
        {
            _appointedConcepts = new ModelCollection<IAppointedConcept>(SubscriptionsManager);
            _allAppointedConcepts = new ModelCollection<IAppointedConcept>(SubscriptionsManager);
            _effectiveAppointedConcepts = new ModelCollection<IAppointedConcept>(SubscriptionsManager);
            _concepts = new ModelCollection<IConcept>(SubscriptionsManager);
        }

        public abstract IConceptAppointer SuperAppointer { get; }
        public abstract IModelCollection<IConceptAppointer> SubAppointers { get; }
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
                Changed(nameof(IsReverseOrder));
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
            (concept as Concept)?.AppointerChanged(this, true);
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
            (concept as Concept)?.AppointerChanged(this, false);
            ((ModelObject)appointedConcept).Delete();
            Refresh();
            return true;
        }

        public IAppointedConcept GetAppointedConcept(IConcept concept) => _allAppointedConcepts.FirstOrDefault(item => item.Concept == concept);

        // Only an appointment inherited from above can be overlapped here; the overlap is made when first asked for.
        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
        {
            if (appointedConcept == null || appointedConcept.ConceptAppointer == this || !_allAppointedConcepts.Contains(appointedConcept))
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
            _overlapped.RemoveAll(item => !item.AppointedConcept.IsAlive);
            var own = _appointedConcepts.OrderBy(item => item.Position).ToList();
            var inherited = SuperAppointer?.AllAppointedConcepts.Where(item => item.IsInheritable && !own.Any(mine => mine.Concept == item.Concept))
                ?? Enumerable.Empty<IAppointedConcept>();
            var all = own.Concat(inherited).ToList();
            if (_isReverseOrder)
            {
                all.Reverse();
            }
            _allAppointedConcepts.Assign(all);
            _effectiveAppointedConcepts.Assign(all.Where(item => !item.IsDisabled && !_overlapped.Any(over => over.AppointedConcept == item && over.IsDisabled)));
            _concepts.Assign(_effectiveAppointedConcepts.Select(item => item.Concept));
            foreach (var subAppointer in SubAppointers.OfType<ConceptAppointer>())
            {
                subAppointer.Refresh();
            }
        }

        protected override void OnDeleted()
        {
            foreach (var appointedConcept in _appointedConcepts.ToList())
            {
                RemoveConcept(appointedConcept.Concept);
            }
        }
    }
}
