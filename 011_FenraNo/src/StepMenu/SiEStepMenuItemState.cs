namespace FenraNo.StepMenu
{
    /// <summary>
    /// Defines possible states for a state bar
    /// </summary>
    public enum SiEStatebarStates
    {
        Hidden = 0,
        Neutral,
        Todo,
        TodoCB,
        Done
    }

    /// <summary>
    /// Defines the type of the Step Menu item
    /// </summary>
    public enum SiEStepMenuItemType
    { 
        Single = 0,
        StopArrow,
        StartArrow,
        ContinuousArrow
    }
}
