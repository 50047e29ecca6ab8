namespace DrariVo
{
    /// <summary>
    /// Receives the loading messages that App sends while the splash window is up and shows the
    /// latest in it.
    /// </summary>
    internal sealed class MessageListener
    {
        private static readonly MessageListener instance = new MessageListener();

        internal static MessageListener Instance
        {
            get { return instance; }
        }

        internal string Message { get; private set; }

        internal void ReceiveMessage(string message)
        {
            Message = message;
            Splash splash = SplashHolder.GetSplash() as Splash;
            if (splash != null)
                splash.ShowMessage(message);
        }
    }
}
