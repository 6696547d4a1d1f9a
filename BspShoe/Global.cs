/*
 * Entry point. It sets up log4net, logs unhandled exceptions from the UI thread and runs MainForm
 * until it closes, while also holding the BSP dictionary and asset location as process-wide
 * statics.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using BSPShoeDomain;

using log4net;

namespace BspShoe
{
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global
	{
		/// <summary>
		/// Both statics start as new, empty instances, so readers get a non-null value unless a
		/// setter assigns null.
		/// </summary>
		private static BSPInfoDictionary _BSPs = new BSPInfoDictionary();
		private static AssetLocation _AssetLocation = new AssetLocation();
		private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		public static BSPInfoDictionary Bsps
		{
			set { _BSPs = value;}
			get { return _BSPs; }
		}

		public static AssetLocation AssetLocation
		{
			get { return _AssetLocation; } 
			set { _AssetLocation = value; }
		}

		[STAThread]
		public static int Main(string[] args)
		{
			log4net.Config.XmlConfigurator.Configure();

			// Hooked before Application.Run so that exceptions from the UI thread are logged; the
			// handler only logs them.
			Application.ThreadException += new ThreadExceptionEventHandler(UnhandledExceptionHandler);

			log.Info("Entering application.");

			MainForm mf = new MainForm();
			Application.Run( mf );

			log.Info("Exiting application.");

			return 0;
		}

		private static void UnhandledExceptionHandler(object sender, ThreadExceptionEventArgs e)
		{
			log.Error("Unhandeled Exception", e.Exception);
		}

	}
}
