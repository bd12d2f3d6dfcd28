namespace AppObjectsAndFunctions
{
    /// <summary>
    /// What a ucDraggableForApps calls on the window it lives in.
    /// </summary>
    public interface InterfaceMainWindow
    {
        ucDraggableForApps LastUcClicked { get; set; }
        void AskMainWindowToRegisterToTheEventsOfThisUcDraggableForApps(ucDraggableForApps registerToEventsOfThisUC);
        void SetLastUcClickedFromUcDraggableForApps(object ucToSetAsLastUcClicked);
        void MouseMovedInPictureBox(object mouseMovedInThisUcDraggableForApps);
    }
}
