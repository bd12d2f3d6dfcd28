namespace AppObjectsAndFunctions
{
    /// <summary>
    /// A pair of values kept together, such as an element and its previous visibility.
    /// </summary>
    public class AppGenericObject
    {
        public object GenericObject1;
        public object GenericObject2;
    }
}
