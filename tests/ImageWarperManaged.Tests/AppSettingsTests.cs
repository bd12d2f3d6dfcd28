/*
 * Checks that settings saved through the shared context singletons read back as uppercased
 * TRUE-or-not booleans, a byte and a short, and how the properties reader treats lines without a
 * separator and missing files. The settings test points the working folder at a fresh temporary
 * directory, saves, then reads the file from that directory.
 */
using System;
using System.Collections;
using System.IO;
using AppObjectsAndFunctions;
using Xunit;

namespace ImageWarperManaged.Tests
{
    public class AppSettingsTests
    {
        [Fact]
        public void SavedSettingsComeBackInTheFormTheStartParses()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            // Must be set before saving, since the file is read back from this folder below.
            AppPrimaryCurrentContext.GetInstance().WorkingFolder = folder;
            AppLocalCurrentContext context = AppLocalCurrentContext.GetInstance();
            context.ShowTextsAtTheTop = false;
            context.ShowInitialImagesAtTheTop = true;
            context.EnableUndoRedo = false;
            context.ImageWarperMode = 2;
            context.InitialRadius = 75;

            new AppSettingsOperations().SaveApplicationSettings();
            Hashtable table = new AppStringOperations().ReadPropertiesFromFileInHashTable(
                Path.Combine(folder, AppDefs.FILES_APPLICATION_SETTINGS_FILE), AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR);

            // Only "not TRUE" is checked, so any other stored text passes as false.
            Assert.NotEqual("TRUE", table[AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP].ToString().ToUpper());
            Assert.Equal("TRUE", table[AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP].ToString().ToUpper());
            Assert.NotEqual("TRUE", table[AppLocalDefs.APPLICATION_SETTINGS_ENABLE_UNDO_REDO].ToString().ToUpper());
            Assert.Equal(2, byte.Parse(table[AppLocalDefs.APPLICATION_SETTINGS_IMAGE_WARPER_MODE].ToString()));
            Assert.Equal(75, short.Parse(table[AppLocalDefs.APPLICATION_SETTINGS_INITIAL_RADIUS].ToString()));
        }

        [Fact]
        public void PropertiesFileSkipsLinesWithoutSeparatorAndKeepsValuesWhole()
        {
            string path = Path.GetTempFileName();
            // Only the second line has the separator, so the test expects one trimmed entry, KEY
            // with the value a=b.
            File.WriteAllLines(path, new[] { "no separator here", " KEY = a=b ", "" });

            Hashtable table = new AppStringOperations().ReadPropertiesFromFileInHashTable(path, "=");

            Assert.Single(table);
            Assert.Equal("a=b", table["KEY"]);
        }

        [Fact]
        public void UnreadablePropertiesFileGivesNull()
        {
            // The random GUID directory does not exist, so the reader must return null rather than
            // throw.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "none.properties");
            Assert.Null(new AppStringOperations().ReadPropertiesFromFileInHashTable(missing, "="));
        }
    }
}
