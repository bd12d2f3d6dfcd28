/*
 * Holds the app's display and warp settings in one shared object that GetInstance creates on its
 * first call and returns on every later call. The constructor turns on top texts, top initial
 * images and undo/redo, and sets mode 0. InitialRadius and WaterSound keep their type defaults, 0
 * and null, until assigned. The properties store values as given, with no range checks. The
 * constructor is public, so separately built instances do not share state with the one GetInstance
 * returns.
 */
using System;

namespace ImageWarperManaged
{
    public class AppLocalCurrentContext
    {
        private bool showTextsAtTheTop;
        private bool showInitialImagesAtTheTop;
        private bool enableUndoRedo;
        private byte imageWarperMode;
        private short initialRadius;
        private String waterSound;

        private static AppLocalCurrentContext _appLocalInstance;

        public static AppLocalCurrentContext GetInstance()
        {
            // The instance is created lazily here, so settings read before first use come from the
            // constructor defaults.
            if (_appLocalInstance == null)
            {
                _appLocalInstance = new AppLocalCurrentContext();
            }
            return _appLocalInstance;
        }

        public AppLocalCurrentContext()
        {
            showTextsAtTheTop = true;
            showInitialImagesAtTheTop = true;
            enableUndoRedo = true;
            imageWarperMode = 0; //ImageWarperMode.TRANSLATE
        }

        public bool ShowTextsAtTheTop
        {
            get { return showTextsAtTheTop; }
            set { showTextsAtTheTop = value; }
        }
        public bool ShowInitialImagesAtTheTop
        {
            get { return showInitialImagesAtTheTop; }
            set { showInitialImagesAtTheTop = value; }
        }
        public bool EnableUndoRedo
        {
            get { return enableUndoRedo; }
            set { enableUndoRedo = value; }
        }
        public short InitialRadius
        {
            get { return initialRadius; }
            set { initialRadius = value; }
        }
        public String WaterSound
        {
            get { return waterSound; }
            set { waterSound = value; }
        }
        public byte ImageWarperMode
        {
            get { return imageWarperMode; }
            set { imageWarperMode = value; }
        }
    }
}
