namespace ChaseWord
{
    /// <summary>
    ///   Strings of the main window (Lang.resx); the ChaseWord_000NN keys are the strings of the class <c>_</c>.
    /// </summary>
    internal class Lang
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ChaseWord.Lang", typeof(Lang).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string TreeView_Click => ResourceManager.GetString("TreeView_Click");

        internal static string Text_Click => ResourceManager.GetString("Text_Click");

        internal static string Notemanage_Tip => ResourceManager.GetString("Notemanage_Tip");

        internal static string ChaseWord_00018 => global::ChaseWord._.ChaseWord_00018;

        internal static string ChaseWord_00200 => global::ChaseWord._.ChaseWord_00200;

        internal static string ChaseWord_00201 => global::ChaseWord._.ChaseWord_00201;

        internal static string ChaseWord_00202 => global::ChaseWord._.ChaseWord_00202;
    }
}
