namespace WaWi.JALRONO
{
    /// <summary>
    /// Commands sent to the progress dialog; for SetValue, Increment and PerformStep the number
    /// travels as a string in the message.
    /// </summary>
    public enum Task
    {
        /// <summary>
        /// Set the minimum value of the progressStatus control
        /// </summary>
        SetMinimum,
        /// <summary>
        /// Set the maximum value of the progressStatus control
        /// </summary>
        SetMaximum,
        /// <summary>
        /// Sets the current value of the progressStatus control - message contains string.ToString()
        /// </summary>
        SetValue,
        /// <summary>
        /// Sets the increment value for the control
        /// </summary>
        SetStep,
        /// <summary>
        /// Increments the current value by message - message contains string.ToString()
        /// </summary>
        Increment,
        /// <summary>
        /// Increments the current value by the step value (the number is message - message contains string.ToString())
        /// </summary>
        PerformStep,
        /// <summary>
        /// sets the Text property of the control
        /// </summary>
        SetText,
        /// <summary>
        /// Commands for the dialog window itself rather than its progress bar.
        /// </summary>
        HideMe,
        ShowMe,
        CloseDialog,
        ShowMessageBox
    }
}
