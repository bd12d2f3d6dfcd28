/*
 * Settings dialog that reads its values from the MainWindow passed in, shows them in checkboxes,
 * three mode radio buttons and a radius slider, and writes them back on confirmation. The
 * constructor copies the values in. btnOk_Click, also reached through button1_Click, first checks
 * two shared context strings. If either is empty, it shows an info message and saves nothing.
 * Otherwise it writes every control back to the parent and closes. Escape closes without saving,
 * and the defaults button resets only the mode and radius controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AppObjectsAndFunctions;

namespace ImageWarperManaged {
    /// <summary>
    /// Interaction logic for Change.xaml
    /// </summary>
    public partial class Change : Window {
        /// <summary>
        /// All settings are read from and written to this window's properties, so the dialog keeps
        /// no copies of its own.
        /// </summary>
        MainWindow parentForm;
        private AppError error;

        public Change(MainWindow parentFormParam) {
            InitializeComponent();
            parentForm = parentFormParam;
            Icon = AppPrimaryDefs.ICON;
            try {
                // Boxes are only ever checked here, so a false setting leaves a box in its initial
                // state.
                if (parentForm.ShowTextsAtTheTop) {
                    chkShowLabelsAtTheTop.IsChecked = true;
                }
                if (parentForm.ShowInitialImagesAtTheTop) {
                    chkShowInitialImages.IsChecked = true;
                }
                if (parentForm.EnableUndoRedo) {
                    chkEnableUndoRedo.IsChecked = true;
                }
                // Mode 0, 1 and 2 map to translate, grow and shrink. Any other value leaves every
                // radio button unchanged.
                if (parentForm.ImageWarperMode == 0) {
                    rdoImageWarperTranslate.IsChecked = true;
                }
                else if (parentForm.ImageWarperMode == 1) {
                    rdoImageWarperGrow.IsChecked = true;
                }
                if (parentForm.ImageWarperMode == 2) {
                    rdoImageWarperShrink.IsChecked = true;
                }
                sliderInitialRadius.Value = parentForm.InitialRadius;
                if (lblInitialRadiusValue != null) {
                    lblInitialRadiusValue.Content = sliderInitialRadius.Value;
                }
            }
            catch (Exception ex) {
                error = new AppError(AppDefs.ERROR_GUI_INITIALIZATION_ERROR,
                    AppDefs.ERROR_GUI_INITIALIZATION_ERROR_DETAILS, ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_INITIALIZATION_ERROR_TEXT);
                error.HandleError(true, false);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e) {
            // Saving needs both strings to be non-empty. Otherwise the dialog stays open and the
            // parent is left untouched.
            if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty)
            || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty)) {
                error = new AppError(AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP,
                    AppPrimaryDefs.ERROR_TYPE_INFO,
                    AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS,
                    AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS,
                    AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_TEXT);
                error.HandleError(true, false);
                return;
            }
            // IsChecked is a nullable bool, so an indeterminate null state counts as unchecked.
            if (chkShowLabelsAtTheTop.IsChecked == true) {
                parentForm.ShowTextsAtTheTop = true;
            }
            else {
                parentForm.ShowTextsAtTheTop = false;
            }
            if (chkShowInitialImages.IsChecked == true) {
                parentForm.ShowInitialImagesAtTheTop = true;
            }
            else {
                parentForm.ShowInitialImagesAtTheTop = false;
            }
            if (chkEnableUndoRedo.IsChecked == true) {
                parentForm.EnableUndoRedo = true;
            }
            else {
                parentForm.EnableUndoRedo = false;
            }
            // If no radio button is checked, the parent keeps its previous mode.
            if (rdoImageWarperTranslate.IsChecked != null && rdoImageWarperTranslate.IsChecked.Value == true) {
                parentForm.ImageWarperMode = 0;
            }
            if (rdoImageWarperGrow.IsChecked != null && rdoImageWarperGrow.IsChecked.Value == true) {
                parentForm.ImageWarperMode = 1;
            }
            if (rdoImageWarperShrink.IsChecked != null && rdoImageWarperShrink.IsChecked.Value == true) {
                parentForm.ImageWarperMode = 2;
            }
            // The cast drops the fraction, so a slider value of 30.7 is stored as 30.
            parentForm.InitialRadius = (short)sliderInitialRadius.Value;
            Close();
        }

        /// <summary>
        /// Closing here skips btnOk_Click, so any edits are discarded.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape) {
                this.Close();
            }
        }

        /// <summary>
        /// Takes the same path as OK, including the empty-string check.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e) {
            btnOk_Click(sender, e);
        }

        /// <summary>
        /// Checkbox states are left as they are, and nothing reaches the parent until OK is
        /// pressed. Setting the slider to 30 updates the label through ValueChanged.
        /// </summary>
        private void btnDefaultValues_Click(object sender, RoutedEventArgs e) {
            rdoImageWarperTranslate.IsChecked = true;
            sliderInitialRadius.Value = 30;
        }

        private void sliderInitialRadius_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // WPF can raise ValueChanged while InitializeComponent is still building the window,
            // before the label field is assigned.
            if (lblInitialRadiusValue != null) {
                lblInitialRadiusValue.Content = sliderInitialRadius.Value;
            }
        }
    }
}
