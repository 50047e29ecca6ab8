using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.IO;

namespace DrariVo
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public class App : Application
	{
		internal SplashProgressHandler splashProgress;

		public App()
		{
		    try
		    {
                EmbeddedAssemblyLoader.Load("DrariVo.System.Data.SQLite.dll", "System.Data.SQLite.dll");
			    AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => EmbeddedAssemblyLoader.Get(args.Name);
		    }
		    catch (Exception ex)
		    {
		        MessageBox.Show(ex.Message);
		    }
            SharedState.MainPath = Directory.GetCurrentDirectory();
			SharedState.DocPath = SharedState.MainPath;
			splashProgress = new SplashProgressHandler(AnimateSplash);
			SplashHolder.SetSplash(new Splash());
			SplashHolder.ShowSplash();
			string[] files = Directory.GetFiles(SharedState.MainPath, "*.*", SearchOption.AllDirectories);
			string[] fileNames = files.Select(Path.GetFileName).ToArray();
			for (int i = 0; i < fileNames.Length; i++)
			{
				if (i < fileNames.Length / 3)
					MessageListener.Instance.ReceiveMessage(string.Format("Loading {0} ...", fileNames[i]));
				else
					MessageListener.Instance.ReceiveMessage(string.Format("Initializing {0} ...", fileNames[i]));
				System.Threading.Thread.Sleep(5);
			}
			MessageListener.Instance.ReceiveMessage("Loading Complete.");
			System.Threading.Thread.Sleep(5);
			var splash = (Splash)SplashHolder.GetSplash();
			splash.Hide();
			splash.messageTimer.IsEnabled = false;
			splash.Close();
			splash = null;
		}
		internal static bool showSplash = true;

		public static new App Current
		{
			get
			{
				return Application.Current as App;
			}
		}
		private void AnimateSplash(Splash splash)
		{
			Thread.Sleep(500);
            splash.SetProgress(0.2);
			Thread.Sleep(500);
			splash.SetProgress(0.4);
			Thread.Sleep(500);
			splash.SetProgress(0.6);
			Thread.Sleep(500);
			splash.SetProgress(0.8);
			Thread.Sleep(500);
			splash.SetProgress(1);

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                var mainWindow = new MainWindow();
                mainWindow.Show();
            }));
		}

		#region Auto-Generated Code
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void InitializeComponent()
		{
			this.StartupUri = new System.Uri("Splash.xaml", System.UriKind.Relative);
		}

		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.STAThreadAttribute()]
		public static void Main()
		{
			App app = new App();
			app.InitializeComponent();
			app.Run();
		}
		internal delegate void SplashProgressHandler(Splash splash);
		#endregion
	}
}
