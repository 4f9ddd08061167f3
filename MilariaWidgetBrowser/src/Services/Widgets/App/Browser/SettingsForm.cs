/*
 * Shows and edits a Settings object through four binding sources: one for the root object and one
 * each for its Clock, News and Weather parts, matching the property names the designer bound to
 * the check boxes, city list, server box and threshold box. The weather area is picked in two
 * steps: the prefecture list is filled in OnLoad, and SetCities rebuilds the city list for the
 * chosen prefecture, whose selected item is bound to the weather Area. Bind picks the saved
 * prefecture from the list OnLoad fills. Product and Version pass through to a version panel that
 * OnLoad places in the version tab, and the Apply and Cancel events are forwarded to
 * SettingsPanel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Milaria.Forms;
using Weather = Milaria.Services.Weather;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingsForm
    /// 
    /// <summary>
    /// Represents the setting form.
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public partial class SettingsForm : StandardForm, ISettingsView
    {
        #region Initialize

        /* ----------------------------------------------------------------- */
        ///
        /// SettingsForm
        /// 
        /// <summary>
        /// Initializes a new instance of the SettingsForm class.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public SettingsForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Product
        /// 
        /// <summary>
        /// Gets or sets the title of the product.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(true)]
        public string Product
        {
            // Reads and writes go straight to the version panel field, so they work before the
            // form is loaded.
            get { return VersionPanel.Product; }
            set { VersionPanel.Product = value; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Version
        /// 
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(true)]
        public string Version
        {
            get { return VersionPanel.Version; }
            set { VersionPanel.Version = value; }
        }

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Apply
        /// 
        /// <summary>
        /// Occurs when the Apply button is pushed.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public event EventHandler Apply
        {
            // Handlers are stored on SettingsPanel, not on this form; OnLoad gives that panel the
            // footer buttons.
            add    { SettingsPanel.Apply  += value; }
            remove { SettingsPanel.Apply  -= value; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Cancel
        /// 
        /// <summary>
        /// Occurs when the Cancel button is pushed.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public event EventHandler Cancel
        {
            add    { SettingsPanel.Cancel += value; }
            remove { SettingsPanel.Cancel -= value; }
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Bind
        /// 
        /// <summary>
        /// Binds the values to each UI elements.
        /// </summary>
        /// 
        /// <param name="settings">Settings.</param>
        /// 
        /* ----------------------------------------------------------------- */
        public void Bind(Settings settings)
        {
            // A null argument leaves every binding source as it was.
            if (settings == null) return;

            // Each source receives its own object, so each check box writes to the part it was
            // bound to in the designer.
            SettingsBindingSource.DataSource = settings;
            ClockSettingsBindingSource.DataSource = settings.Clock;
            NewsSettingsBindingSource.DataSource = settings.News;
            WeatherSettingsBindingSource.DataSource = settings.Weather;

            // The prefecture has no binding of its own, so it is taken from the saved area and set
            // by hand before the city list is rebuilt for it.
            WeatherPrefectureComboBox.SelectedItem = settings.Weather.Area.Prefecture;
            SetCities(settings.Weather.Area.Prefecture);
            // The city list now selects its first city, so the saved area is shown again.
            WeatherCityComboBox.DataBindings["SelectedItem"].ReadValue();
        }

        #endregion

        #region Handlers

        /* ----------------------------------------------------------------- */
        ///
        /// OnLoad
        /// 
        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// 
        /// <param name="e">Event arguments.</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnLoad(EventArgs e)
        {
            // The national entry goes first, ahead of every prefecture, so it is always the top
            // item of the list.
            var prefectures = new List<string> {
                Weather.Area.National.Prefecture
            };
            prefectures.AddRange(Weather.Area.Prefectures);
            WeatherPrefectureComboBox.DataSource = prefectures;

            // SelectionChangeCommitted is raised by user choices only, so setting SelectedItem in
            // Bind does not run this handler.
            WeatherPrefectureComboBox.SelectionChangeCommitted += (s, ev) => {
                SetCities(WeatherPrefectureComboBox.SelectedItem as string);
                // Pushes the first city of the new list into the weather Area at once, so a
                // prefecture change alone already changes the bound setting.
                WeatherCityComboBox.DataBindings["SelectedItem"].WriteValue();
            };

            VersionPanel.Description = string.Empty;
            VersionPanel.Image       = Properties.Resources.LargeLogo;
            VersionPanel.Uri         = ContentUri.GetProviderUri();
            // Fills the version tab, which has no controls of its own in the designer.
            VersionPanel.Dock        = DockStyle.Fill;

            VersionTabPage.Controls.Add(VersionPanel);

            // SettingsPanel is given the footer buttons here, so their clicks reach the forwarded
            // Apply and Cancel events.
            SettingsPanel.OKButton     = SaveButton;
            SettingsPanel.CancelButton = ExitButton;
            SettingsPanel.ApplyButton  = ApplyButton;

            // Called last, so Load handlers see the filled lists and the finished version panel.
            base.OnLoad(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnShown
        /// 
        /// <summary>
        /// Raises the Shown event.
        /// </summary>
        /// 
        /// <param name="e">Event arguments.</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Apply is disabled again after the form is shown, whatever state loading and binding
            // left it in.
            SettingsPanel.ApplyButton.Enabled = false;
        }

        #endregion

        #region Other methods

        private void SetCities(string prefecture)
        {
            // The national prefecture gives a list with one item, the national area itself; any
            // other name filters the forecast areas by that prefecture.
            var cities = prefecture == Weather.Area.National.Prefecture ?
                         new[] { Weather.Area.National } :
                         Weather.Area.ForecastAreas.Filter(prefecture);

            // An empty or null result returns early, so the city list keeps its previous values.
            if (cities == null || cities.Count() <= 0) return;

            WeatherCityComboBox.DataSource    = cities.ToList();
            // Only the City text is shown, while SelectedItem stays the area object that the Area
            // binding reads and writes.
            WeatherCityComboBox.DisplayMember = "City";
        }

        #endregion

        #region Fields
        /// <summary>
        /// Created with the form rather than by the designer, which is why OnLoad adds it to the
        /// version tab.
        /// </summary>
        private VersionControl VersionPanel = new VersionControl();
        #endregion
    }
}
