namespace ALVATRO.ToolPattern.Presentation
{
    // Defines the state of a model.
    public enum ModelState
    {
        // Value is not valid
        Invalid,
        /// <summary>
        /// Sits between Invalid and Active; a new ModelState defaults to Invalid, not this.
        /// </summary>
        Fetching,
        // Value is cached and valid.
        Active
    }
}
