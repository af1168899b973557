namespace Renrivan.Licensing.Toolkit
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The targets chosen on the selection page: those to activate and those to deactivate.
    /// </summary>
    public class TargetData
    {
        public TargetData()
        {
            ActivateIds = new Collection<Guid>();
            DeactivateIds = new Collection<Guid>();
        }

        public Collection<Guid> ActivateIds { get; private set; }

        public Collection<Guid> DeactivateIds { get; private set; }
    }
}
