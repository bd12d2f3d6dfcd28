using System;

namespace AppObjectsAndFunctions
{
    /// <summary>
    /// Definitions shared by the application: file names and, for each message shown through
    /// AppError, its code, a plain sentence (_DETAILS) and a short title (_TEXT).
    /// </summary>
    public class AppDefs
    {
        public static string NEWLINE = Environment.NewLine;
        public static string FILES_APPLICATION_SETTINGS_FILE = "settings.properties";
        public static string FILES_APPLICATION_SETTINGS_FILE_SEPARATOR = "=";

        public static string ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY = "ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY";
        public static string ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS = "The selected action could not be completed.";
        public static string ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_TEXT = "Action failed";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE = "ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_DETAILS = "The image in the clipboard could not be placed on the canvas.";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_TEXT = "Paste failed";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE = "ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_DETAILS = "The dropped file could not be placed on the canvas.";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_TEXT = "Drop failed";
        public static string ERROR_GUI_COULD_NOT_DELETE_POINTS = "ERROR_GUI_COULD_NOT_DELETE_POINTS";
        public static string ERROR_GUI_COULD_NOT_DELETE_POINTS_DETAILS = "The images could not be removed from the canvas.";
        public static string ERROR_GUI_COULD_NOT_DELETE_POINTS_TEXT = "Clear failed";
        public static string ERROR_GUI_COULD_NOT_NEW_POINT = "ERROR_GUI_COULD_NOT_NEW_POINT";
        public static string ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS = "A new image could not be added to the canvas.";
        public static string ERROR_GUI_COULD_NOT_NEW_POINT_TEXT = "Add image failed";
        public static string ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION = "ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION";
        public static string ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_DETAILS = "The web page could not be opened.";
        public static string ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_TEXT = "Web page";
        public static string ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER = "ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER";
        public static string ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER_DETAILS = "Not all images could be saved to the chosen folder.";
        public static string ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER_TEXT = "Save failed";
        public static string ERROR_GUI_IMAGES_SAVED = "ERROR_GUI_IMAGES_SAVED";
        public static string ERROR_GUI_IMAGES_SAVED_DETAILS = "The images were saved to the chosen folder.";
        public static string ERROR_GUI_IMAGES_SAVED_TEXT = "Images saved";
        public static string ERROR_GUI_INITIALIZATION_ERROR = "ERROR_GUI_INITIALIZATION_ERROR";
        public static string ERROR_GUI_INITIALIZATION_ERROR_DETAILS = "The window could not be set up completely.";
        public static string ERROR_GUI_INITIALIZATION_ERROR_TEXT = "Start-up error";
        public static string ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES = "ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES";
        public static string ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_DETAILS = "In trial mode you can save up to 10 images.";
        public static string ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_TEXT = "Trial mode";
        public static string ERROR_GUI_LICENSE_KEY_IS_EMPTY = "ERROR_GUI_LICENSE_KEY_IS_EMPTY";
        public static string ERROR_GUI_LICENSE_KEY_IS_EMPTY_DETAILS = "Please enter a license key.";
        public static string ERROR_GUI_LICENSE_KEY_IS_EMPTY_TEXT = "License key";
        public static string ERROR_GUI_LICENSE_KEY_WAS_NOT_ACCEPTED = "ERROR_GUI_LICENSE_KEY_WAS_NOT_ACCEPTED";
        public static string ERROR_GUI_LICENSE_KEY_WAS_NOT_ACCEPTED_DETAILS = "The license key was not accepted.";
        public static string ERROR_GUI_LICENSE_KEY_WAS_NOT_ACCEPTED_TEXT = "License key";
        public static string ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE = "ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE";
        public static string ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS = "Please consider purchasing the full version to work with any image file.";
        public static string ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT = "Full version";
        public static string ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY = "ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY";
        public static string ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_DETAILS = "Please register the application to use this feature.";
        public static string ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_TEXT = "Registration needed";
        public static string ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE = "ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE";
        public static string ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_DETAILS = "There are no images to save.";
        public static string ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_TEXT = "Nothing to save";
        public static string ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD = "ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD";
        public static string ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS = "There is no image in the clipboard.";
        public static string ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_TEXT = "Clipboard";
        public static string ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS = "ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS";
        public static string ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS = "The pressed keys could not be handled.";
        public static string ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_TEXT = "Keyboard";
        public static string ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP = "ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP";
        public static string ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS = "The settings in this view are only available in the full version of the application.";
        public static string ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_TEXT = "Full version";
        public static string ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS = "ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS";
        public static string ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS = "In trial mode the canvas holds at most 10 images.";
        public static string ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT = "Trial mode";
    }
}
