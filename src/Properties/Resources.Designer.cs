namespace DaldaDor.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("DaldaDor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap SolmevoSplash => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SolmevoSplash", resourceCulture);

        internal static global::System.Drawing.Bitmap epic_games => (global::System.Drawing.Bitmap)ResourceManager.GetObject("epic_games", resourceCulture);

        internal static global::System.Drawing.Bitmap epicyeni => (global::System.Drawing.Bitmap)ResourceManager.GetObject("epicyeni", resourceCulture);

        internal static global::System.Drawing.Bitmap steamyeni => (global::System.Drawing.Bitmap)ResourceManager.GetObject("steamyeni", resourceCulture);
    }
}
