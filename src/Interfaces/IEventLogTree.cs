using System;
using Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.TreeView;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
    /// <summary>
    /// Represents a tree diaplaying hirearchy of event log records.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    public interface IEventLogTree : ITree
    {
        /// <summary>
        /// A current value of filter (from), displayed on tree. It cannot be more than value of <see cref="FilteredTo"/> property.
        /// </summary>
        DateTime? FilteredFrom { get; }

        /// <summary>
        /// A current value of filter (to), displayed on tree. It cannot be less than value of <see cref="FilteredFrom"/> property.
        /// </summary>
        DateTime? FilteredTo { get; }

        /// <summary>
        /// Filters the records in the tree using given strings.
        /// </summary>
        /// <param name="filterString">Message contains words.</param>
        /// <param name="from">Dates from.</param>
        /// <param name="to">Dates to.</param>
        void Filter(String filterString, DateTime? from, DateTime? to);

        /// <summary>
        /// Non abstract layer wrapper.
        /// </summary>
        EventLogTree WrapperEventLogTree { get; }
    }
}
