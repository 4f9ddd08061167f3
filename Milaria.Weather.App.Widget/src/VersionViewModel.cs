using System;
using System.Text;
using GalaSoft.MvvmLight;
using Milaria.Forms;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// VersionViewModel
    /// 
    /// <summary>
    /// Represents the model for VersionWindow class.
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class VersionViewModel : ViewModelBase
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// VersionViewModel
        /// 
        /// <summary>
        /// Initializes a new instance of the VersionViewModel class with
        /// the specified arguments.
        /// </summary>
        /// 
        /// <param name="settings">Settings folder.</param>
        /// 
        /* ----------------------------------------------------------------- */
        public VersionViewModel(SettingsFolder settings)
        {
            Settings = settings;
            Reader   = new AssemblyReader(Settings.Assembly);
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Product
        /// 
        /// <summary>
        /// Gets the information of this product.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Product
        {
            get
            {
                var buffer = new StringBuilder();
                // Two lines: the assembly title, then "Version " followed by Settings.Version as
                // its own ToString renders it.
                buffer.Append(Reader.Title);
                buffer.AppendLine();
                buffer.Append($"Version {Settings.Version}");
                return buffer.ToString();
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Copyright
        /// 
        /// <summary>
        /// Gets the copyright of this product.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Copyright => Reader.Copyright;

        /* ----------------------------------------------------------------- */
        ///
        /// Framework
        /// 
        /// <summary>
        /// Gets the information about the .NET Framework.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Framework
        {
            get
            {
                var buffer = new StringBuilder();
                // Built on each read: the OS description on the first line and the runtime version
                // on the second. Environment.Version reports the CLR version, not the framework
                // release, so different 4.x releases can show the same number. None of these
                // properties raise change notifications; their values do not change while the
                // process runs.
                buffer.Append(Environment.OSVersion);
                buffer.AppendLine();
                buffer.Append($"Microsoft .NET Framework {Environment.Version}");
                return buffer.ToString();
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Settings
        /// 
        /// <summary>
        /// Gets the settings folder.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private SettingsFolder Settings { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Reader
        /// 
        /// <summary>
        /// Gets the assembly reader.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private AssemblyReader Reader { get; }

        #endregion
    }
}
