using System.IO;
using ImageWarperManaged;

namespace AppObjectsAndFunctions
{
    public class AppSettingsOperations
    {
        /// <summary>
        /// Writes the settings of AppLocalCurrentContext, one KEY=VALUE line each, to the
        /// settings file in the working folder.
        /// </summary>
        public void SaveApplicationSettings()
        {
            AppLocalCurrentContext context = AppLocalCurrentContext.GetInstance();
            string separator = AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR;
            string[] lines = new string[]
            {
                AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP + separator + context.ShowTextsAtTheTop.ToString(),
                AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP + separator + context.ShowInitialImagesAtTheTop.ToString(),
                AppLocalDefs.APPLICATION_SETTINGS_ENABLE_UNDO_REDO + separator + context.EnableUndoRedo.ToString(),
                AppLocalDefs.APPLICATION_SETTINGS_IMAGE_WARPER_MODE + separator + context.ImageWarperMode.ToString(),
                AppLocalDefs.APPLICATION_SETTINGS_INITIAL_RADIUS + separator + context.InitialRadius.ToString()
            };
            File.WriteAllLines(Path.Combine(AppPrimaryCurrentContext.GetInstance().WorkingFolder, AppDefs.FILES_APPLICATION_SETTINGS_FILE), lines);
        }
    }
}
