namespace ChaseWord.Properties {
    /// <summary>
    ///   The program's icons (Resources.resx) and the strings that it reads here, which are the same
    ///   strings as those of the class <c>_</c>.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ChaseWord.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon Colorize => (global::System.Drawing.Icon)ResourceManager.GetObject("Colorize");

        internal static global::System.Drawing.Icon Dict => (global::System.Drawing.Icon)ResourceManager.GetObject("Dict");

        internal static global::System.Drawing.Icon File_Export => (global::System.Drawing.Icon)ResourceManager.GetObject("File_Export");

        internal static string ChaseWord_00018 => global::ChaseWord._.ChaseWord_00018;

        internal static string ChaseWord_00100 => global::ChaseWord._.ChaseWord_00100;
    }
}
