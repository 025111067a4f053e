namespace GARVETRA.Interfaces.Message
{
    /// <summary>
    /// A short notice on the screen (the platform's toast)
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Long and short name how long the same notice stays shown.
        /// </summary>
        void LongAlert(string u_Message);

        void ShortAlert(string u_Message);
    }
}
