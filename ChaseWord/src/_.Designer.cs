namespace ChaseWord
{
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class  _ {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal  _() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal  static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ChaseWord.", typeof(_).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、
        ///   現在のスレッドの CurrentUICulture プロパティをすべての
        ///   リソース検索に対してオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal  static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ChaseWord_00001 {
            get {
                return ResourceManager.GetString("ChaseWord_00001", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00002 {
            get {
                return ResourceManager.GetString("ChaseWord_00002", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00003 {
            get {
                return ResourceManager.GetString("ChaseWord_00003", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00004 {
            get {
                return ResourceManager.GetString("ChaseWord_00004", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00005 {
            get {
                return ResourceManager.GetString("ChaseWord_00005", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00006 {
            get {
                return ResourceManager.GetString("ChaseWord_00006", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00007 {
            get {
                return ResourceManager.GetString("ChaseWord_00007", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00008 {
            get {
                return ResourceManager.GetString("ChaseWord_00008", resourceCulture);
            }
        }

        internal static string ChaseWord_00009 {
            get {
                return ResourceManager.GetString("ChaseWord_00009", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00010 {
            get {
                return ResourceManager.GetString("ChaseWord_00010", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00011 {
            get {
                return ResourceManager.GetString("ChaseWord_00011", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00012 {
            get {
                return ResourceManager.GetString("ChaseWord_00012", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00013 {
            get {
                return ResourceManager.GetString("ChaseWord_00013", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00014 {
            get {
                return ResourceManager.GetString("ChaseWord_00014", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00015 {
            get {
                return ResourceManager.GetString("ChaseWord_00015", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00016 {
            get {
                return ResourceManager.GetString("ChaseWord_00016", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00017 {
            get {
                return ResourceManager.GetString("ChaseWord_00017", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00018 {
            get {
                return ResourceManager.GetString("ChaseWord_00018", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00019 {
            get {
                return ResourceManager.GetString("ChaseWord_00019", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00020 {
            get {
                return ResourceManager.GetString("ChaseWord_00020", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00021 {
            get {
                return ResourceManager.GetString("ChaseWord_00021", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00022 {
            get {
                return ResourceManager.GetString("ChaseWord_00022", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00023 {
            get {
                return ResourceManager.GetString("ChaseWord_00023", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00024 {
            get {
                return ResourceManager.GetString("ChaseWord_00024", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00025 {
            get {
                return ResourceManager.GetString("ChaseWord_00025", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00026 {
            get {
                return ResourceManager.GetString("ChaseWord_00026", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00027 {
            get {
                return ResourceManager.GetString("ChaseWord_00027", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00028 {
            get {
                return ResourceManager.GetString("ChaseWord_00028", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00029 {
            get {
                return ResourceManager.GetString("ChaseWord_00029", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00030 {
            get {
                return ResourceManager.GetString("ChaseWord_00030", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00031 {
            get {
                return ResourceManager.GetString("ChaseWord_00031", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00032 {
            get {
                return ResourceManager.GetString("ChaseWord_00032", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00033 {
            get {
                return ResourceManager.GetString("ChaseWord_00033", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00034 {
            get {
                return ResourceManager.GetString("ChaseWord_00034", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00035 {
            get {
                return ResourceManager.GetString("ChaseWord_00035", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00036 {
            get {
                return ResourceManager.GetString("ChaseWord_00036", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00037 {
            get {
                return ResourceManager.GetString("ChaseWord_00037", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00038 {
            get {
                return ResourceManager.GetString("ChaseWord_00038", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00039 {
            get {
                return ResourceManager.GetString("ChaseWord_00039", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00040 {
            get {
                return ResourceManager.GetString("ChaseWord_00040", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00041 {
            get {
                return ResourceManager.GetString("ChaseWord_00041", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00042 {
            get {
                return ResourceManager.GetString("ChaseWord_00042", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00043 {
            get {
                return ResourceManager.GetString("ChaseWord_00043", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00044 {
            get {
                return ResourceManager.GetString("ChaseWord_00044", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00045 {
            get {
                return ResourceManager.GetString("ChaseWord_00045", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00046 {
            get {
                return ResourceManager.GetString("ChaseWord_00046", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00047 {
            get {
                return ResourceManager.GetString("ChaseWord_00047", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00048 {
            get {
                return ResourceManager.GetString("ChaseWord_00048", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00049 {
            get {
                return ResourceManager.GetString("ChaseWord_00049", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00050 {
            get {
                return ResourceManager.GetString("ChaseWord_00050", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00051 {
            get {
                return ResourceManager.GetString("ChaseWord_00051", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00052 {
            get {
                return ResourceManager.GetString("ChaseWord_00052", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00053 {
            get {
                return ResourceManager.GetString("ChaseWord_00053", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00054 {
            get {
                return ResourceManager.GetString("ChaseWord_00054", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00055 {
            get {
                return ResourceManager.GetString("ChaseWord_00055", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00056 {
            get {
                return ResourceManager.GetString("ChaseWord_00056", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00057 {
            get {
                return ResourceManager.GetString("ChaseWord_00057", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00058 {
            get {
                return ResourceManager.GetString("ChaseWord_00058", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00059 {
            get {
                return ResourceManager.GetString("ChaseWord_00059", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00060 {
            get {
                return ResourceManager.GetString("ChaseWord_00060", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00061 {
            get {
                return ResourceManager.GetString("ChaseWord_00061", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00062 {
            get {
                return ResourceManager.GetString("ChaseWord_00062", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00063 {
            get {
                return ResourceManager.GetString("ChaseWord_00063", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00065 {
            get {
                return ResourceManager.GetString("ChaseWord_00065", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00066 {
            get {
                return ResourceManager.GetString("ChaseWord_00066", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00067 {
            get {
                return ResourceManager.GetString("ChaseWord_00067", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00068 {
            get {
                return ResourceManager.GetString("ChaseWord_00068", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00069 {
            get {
                return ResourceManager.GetString("ChaseWord_00069", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00070 {
            get {
                return ResourceManager.GetString("ChaseWord_00070", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00071 {
            get {
                return ResourceManager.GetString("ChaseWord_00071", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00072 {
            get {
                return ResourceManager.GetString("ChaseWord_00072", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00073 {
            get {
                return ResourceManager.GetString("ChaseWord_00073", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00074 {
            get {
                return ResourceManager.GetString("ChaseWord_00074", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00075 {
            get {
                return ResourceManager.GetString("ChaseWord_00075", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00076 {
            get {
                return ResourceManager.GetString("ChaseWord_00076", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00077 {
            get {
                return ResourceManager.GetString("ChaseWord_00077", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00078 {
            get {
                return ResourceManager.GetString("ChaseWord_00078", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00079 {
            get {
                return ResourceManager.GetString("ChaseWord_00079", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00080 {
            get {
                return ResourceManager.GetString("ChaseWord_00080", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00081 {
            get {
                return ResourceManager.GetString("ChaseWord_00081", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00082 {
            get {
                return ResourceManager.GetString("ChaseWord_00082", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00083 {
            get {
                return ResourceManager.GetString("ChaseWord_00083", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00084 {
            get {
                return ResourceManager.GetString("ChaseWord_00084", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00085 {
            get {
                return ResourceManager.GetString("ChaseWord_00085", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00086 {
            get {
                return ResourceManager.GetString("ChaseWord_00086", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00087 {
            get {
                return ResourceManager.GetString("ChaseWord_00087", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00088 {
            get {
                return ResourceManager.GetString("ChaseWord_00088", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00089 {
            get {
                return ResourceManager.GetString("ChaseWord_00089", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00090 {
            get {
                return ResourceManager.GetString("ChaseWord_00090", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00091 {
            get {
                return ResourceManager.GetString("ChaseWord_00091", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00092 {
            get {
                return ResourceManager.GetString("ChaseWord_00092", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00093 {
            get {
                return ResourceManager.GetString("ChaseWord_00093", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00094 {
            get {
                return ResourceManager.GetString("ChaseWord_00094", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00095 {
            get {
                return ResourceManager.GetString("ChaseWord_00095", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00096 {
            get {
                return ResourceManager.GetString("ChaseWord_00096", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00097 {
            get {
                return ResourceManager.GetString("ChaseWord_00097", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00098 {
            get {
                return ResourceManager.GetString("ChaseWord_00098", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00099 {
            get {
                return ResourceManager.GetString("ChaseWord_00099", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00100 {
            get {
                return ResourceManager.GetString("ChaseWord_00100", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00101 {
            get {
                return ResourceManager.GetString("ChaseWord_00101", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00102 {
            get {
                return ResourceManager.GetString("ChaseWord_00102", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00103 {
            get {
                return ResourceManager.GetString("ChaseWord_00103", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00104 {
            get {
                return ResourceManager.GetString("ChaseWord_00104", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00105 {
            get {
                return ResourceManager.GetString("ChaseWord_00105", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00106 {
            get {
                return ResourceManager.GetString("ChaseWord_00106", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00107 {
            get {
                return ResourceManager.GetString("ChaseWord_00107", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00108 {
            get {
                return ResourceManager.GetString("ChaseWord_00108", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00109 {
            get {
                return ResourceManager.GetString("ChaseWord_00109", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00110 {
            get {
                return ResourceManager.GetString("ChaseWord_00110", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00111 {
            get {
                return ResourceManager.GetString("ChaseWord_00111", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00112 {
            get {
                return ResourceManager.GetString("ChaseWord_00112", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00113 {
            get {
                return ResourceManager.GetString("ChaseWord_00113", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00114 {
            get {
                return ResourceManager.GetString("ChaseWord_00114", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00115 {
            get {
                return ResourceManager.GetString("ChaseWord_00115", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00116 {
            get {
                return ResourceManager.GetString("ChaseWord_00116", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00117 {
            get {
                return ResourceManager.GetString("ChaseWord_00117", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00118 {
            get {
                return ResourceManager.GetString("ChaseWord_00118", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00119 {
            get {
                return ResourceManager.GetString("ChaseWord_00119", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00120 {
            get {
                return ResourceManager.GetString("ChaseWord_00120", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00121 {
            get {
                return ResourceManager.GetString("ChaseWord_00121", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00122 {
            get {
                return ResourceManager.GetString("ChaseWord_00122", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00123 {
            get {
                return ResourceManager.GetString("ChaseWord_00123", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00124 {
            get {
                return ResourceManager.GetString("ChaseWord_00124", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00125 {
            get {
                return ResourceManager.GetString("ChaseWord_00125", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00126 {
            get {
                return ResourceManager.GetString("ChaseWord_00126", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00127 {
            get {
                return ResourceManager.GetString("ChaseWord_00127", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00128 {
            get {
                return ResourceManager.GetString("ChaseWord_00128", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00129 {
            get {
                return ResourceManager.GetString("ChaseWord_00129", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00130 {
            get {
                return ResourceManager.GetString("ChaseWord_00130", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00131 {
            get {
                return ResourceManager.GetString("ChaseWord_00131", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00132 {
            get {
                return ResourceManager.GetString("ChaseWord_00132", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00133 {
            get {
                return ResourceManager.GetString("ChaseWord_00133", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00134 {
            get {
                return ResourceManager.GetString("ChaseWord_00134", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00135 {
            get {
                return ResourceManager.GetString("ChaseWord_00135", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00136 {
            get {
                return ResourceManager.GetString("ChaseWord_00136", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00137 {
            get {
                return ResourceManager.GetString("ChaseWord_00137", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00138 {
            get {
                return ResourceManager.GetString("ChaseWord_00138", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00139 {
            get {
                return ResourceManager.GetString("ChaseWord_00139", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00140 {
            get {
                return ResourceManager.GetString("ChaseWord_00140", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00141 {
            get {
                return ResourceManager.GetString("ChaseWord_00141", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00142 {
            get {
                return ResourceManager.GetString("ChaseWord_00142", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00143 {
            get {
                return ResourceManager.GetString("ChaseWord_00143", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00145 {
            get {
                return ResourceManager.GetString("ChaseWord_00145", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00146 {
            get {
                return ResourceManager.GetString("ChaseWord_00146", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00147 {
            get {
                return ResourceManager.GetString("ChaseWord_00147", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00148 {
            get {
                return ResourceManager.GetString("ChaseWord_00148", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00149 {
            get {
                return ResourceManager.GetString("ChaseWord_00149", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00150 {
            get {
                return ResourceManager.GetString("ChaseWord_00150", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00151 {
            get {
                return ResourceManager.GetString("ChaseWord_00151", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00152 {
            get {
                return ResourceManager.GetString("ChaseWord_00152", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00153 {
            get {
                return ResourceManager.GetString("ChaseWord_00153", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00154 {
            get {
                return ResourceManager.GetString("ChaseWord_00154", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00155 {
            get {
                return ResourceManager.GetString("ChaseWord_00155", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00156 {
            get {
                return ResourceManager.GetString("ChaseWord_00156", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00157 {
            get {
                return ResourceManager.GetString("ChaseWord_00157", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00158 {
            get {
                return ResourceManager.GetString("ChaseWord_00158", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00159 {
            get {
                return ResourceManager.GetString("ChaseWord_00159", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00160 {
            get {
                return ResourceManager.GetString("ChaseWord_00160", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00161 {
            get {
                return ResourceManager.GetString("ChaseWord_00161", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00162 {
            get {
                return ResourceManager.GetString("ChaseWord_00162", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00163 {
            get {
                return ResourceManager.GetString("ChaseWord_00163", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00164 {
            get {
                return ResourceManager.GetString("ChaseWord_00164", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00165 {
            get {
                return ResourceManager.GetString("ChaseWord_00165", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00166 {
            get {
                return ResourceManager.GetString("ChaseWord_00166", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00167 {
            get {
                return ResourceManager.GetString("ChaseWord_00167", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00168 {
            get {
                return ResourceManager.GetString("ChaseWord_00168", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00170 {
            get {
                return ResourceManager.GetString("ChaseWord_00170", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00171 {
            get {
                return ResourceManager.GetString("ChaseWord_00171", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00172 {
            get {
                return ResourceManager.GetString("ChaseWord_00172", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00173 {
            get {
                return ResourceManager.GetString("ChaseWord_00173", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00174 {
            get {
                return ResourceManager.GetString("ChaseWord_00174", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00175 {
            get {
                return ResourceManager.GetString("ChaseWord_00175", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00176 {
            get {
                return ResourceManager.GetString("ChaseWord_00176", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00177 {
            get {
                return ResourceManager.GetString("ChaseWord_00177", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00178 {
            get {
                return ResourceManager.GetString("ChaseWord_00178", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00179 {
            get {
                return ResourceManager.GetString("ChaseWord_00179", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00180 {
            get {
                return ResourceManager.GetString("ChaseWord_00180", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00184 {
            get {
                return ResourceManager.GetString("ChaseWord_00184", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00185 {
            get {
                return ResourceManager.GetString("ChaseWord_00185", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00186 {
            get {
                return ResourceManager.GetString("ChaseWord_00186", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00187 {
            get {
                return ResourceManager.GetString("ChaseWord_00187", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00188 {
            get {
                return ResourceManager.GetString("ChaseWord_00188", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00189 {
            get {
                return ResourceManager.GetString("ChaseWord_00189", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00190 {
            get {
                return ResourceManager.GetString("ChaseWord_00190", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00191 {
            get {
                return ResourceManager.GetString("ChaseWord_00191", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00192 {
            get {
                return ResourceManager.GetString("ChaseWord_00192", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00193 {
            get {
                return ResourceManager.GetString("ChaseWord_00193", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00194 {
            get {
                return ResourceManager.GetString("ChaseWord_00194", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00195 {
            get {
                return ResourceManager.GetString("ChaseWord_00195", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00196 {
            get {
                return ResourceManager.GetString("ChaseWord_00196", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00197 {
            get {
                return ResourceManager.GetString("ChaseWord_00197", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00198 {
            get {
                return ResourceManager.GetString("ChaseWord_00198", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00199 {
            get {
                return ResourceManager.GetString("ChaseWord_00199", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00200 {
            get {
                return ResourceManager.GetString("ChaseWord_00200", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00201 {
            get {
                return ResourceManager.GetString("ChaseWord_00201", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00202 {
            get {
                return ResourceManager.GetString("ChaseWord_00202", resourceCulture);
            }
        }
    }
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class _ja {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal _ja() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal  static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ChaseWord..ja", typeof(_ja).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、
        ///   現在のスレッドの CurrentUICulture プロパティをすべての
        ///   リソース検索に対してオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal  static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ChaseWord_00009 {
            get {
                return ResourceManager.GetString("ChaseWord_00009", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00070 {
            get {
                return ResourceManager.GetString("ChaseWord_00070", resourceCulture);
            }
        }
        
        internal static string ChaseWord_00144 {
            get {
                return ResourceManager.GetString("ChaseWord_00144", resourceCulture);
            }
        }
    }
}
