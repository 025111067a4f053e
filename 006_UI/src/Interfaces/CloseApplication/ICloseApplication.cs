namespace GARVETRA.Interfaces.CloseApplication
{
    /// <summary>
    /// Closes the app the way the platform's apps close themselves (on Android its activity finishes)
    /// </summary>
    public interface ICloseApplication
    {
        /// <summary>
        /// Returns nothing, so callers get no result telling whether closing happened.
        /// </summary>
        void CloseApplication();
    }
}
