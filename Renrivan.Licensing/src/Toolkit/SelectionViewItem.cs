namespace Renrivan.Licensing.Toolkit
{
    using System;

    /// <summary>
    /// One target on the selection page. Activated says that the licence holds an activation for
    /// it, Activate whether it is checked now, and Freed whether an activation may be given up.
    /// </summary>
    public class SelectionViewItem
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Activate { get; set; }

        public bool Activated { get; set; }

        public bool Freed { get; set; }
    }
}
