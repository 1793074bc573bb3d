namespace ChaseWord
{
    /// <summary>
    ///   Strings of the outline level messages (G_Str.resx).
    /// </summary>
    internal class G_Str
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ChaseWord.G_Str", typeof(G_Str).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string Front => ResourceManager.GetString("Front");

        internal static string Behind1 => ResourceManager.GetString("Behind1");

        internal static string Behind2 => ResourceManager.GetString("Behind2");

        internal static string Bottom => ResourceManager.GetString("Bottom");
    }
}
