/*
 * Gathers the string keys for application settings as named static fields, so callers do not
 * repeat the literals. Each value is its field name without the APPLICATION_SETTINGS_ prefix.
 */
namespace ImageWarperManaged {
    /// <summary>
    /// This class contains some of the defintions used by this app that are special 
    /// </summary>
    public class AppLocalDefs {
        public AppLocalDefs() { }
        /// <summary>
        /// These fields are static but neither const nor readonly, so an assignment anywhere
        /// changes the key for every reader.
        /// </summary>
        public static string APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP = "SHOW_TEXTS_AT_THE_TOP";
        public static string APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP = "SHOW_IMAGES_AT_THE_TOP";
        public static string APPLICATION_SETTINGS_ENABLE_UNDO_REDO = "ENABLE_UNDO_REDO";
        public static string APPLICATION_SETTINGS_IMAGE_WARPER_MODE = "IMAGE_WARPER_MODE";
        public static string APPLICATION_SETTINGS_FIX_FOR_WHITE_LINE = "FIX_FOR_WHITE_LINE";
        public static string APPLICATION_SETTINGS_RIPPLE_GRANULARITY = "RIPPLE_GRANULARITY";
        public static string APPLICATION_SETTINGS_DAMPING = "DAMPING";
        public static string APPLICATION_SETTINGS_INITIAL_RADIUS = "INITIAL_RADIUS";
        public static string APPLICATION_SETTINGS_ANIMATION_SPEED = "ANIMATION_SPEED";
        public static string APPLICATION_SETTINGS_WAVE_HEIGHT = "WAVE_HEIGHT";
    }
}
