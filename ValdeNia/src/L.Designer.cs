#pragma warning disable 1591

namespace ValdeNia {
    /// <summary>
    ///   Clase de recurso fuertemente tipado, para buscar cadenas traducidas, etc.
    /// </summary>
    // StronglyTypedResourceBuilder generó automáticamente esta clase
    // a través de una herramienta, como ResGen o Visual Studio.
    // Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    // con la opción /str o recompile su proyecto de VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class L {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal L() {
        }
        
        /// <summary>
        ///   Devuelve la instancia de ResourceManager almacenada en caché utilizada por esta clase.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValdeNia.L", typeof(L).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Reemplaza la propiedad CurrentUICulture del subproceso actual para todas las
        ///   búsquedas de recursos mediante esta clase de recurso fuertemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ActivityCreateString {
            get {
                return ResourceManager.GetString("ActivityCreateString", resourceCulture);
            }
        }
        
        public static string ActivityErrorString {
            get {
                return ResourceManager.GetString("ActivityErrorString", resourceCulture);
            }
        }
        
        public static string ActivityJobTimeUpdate {
            get {
                return ResourceManager.GetString("ActivityJobTimeUpdate", resourceCulture);
            }
        }
        
        public static string ActivityRemarkString {
            get {
                return ResourceManager.GetString("ActivityRemarkString", resourceCulture);
            }
        }
        
        public static string ActivityStatus_Completed {
            get {
                return ResourceManager.GetString("ActivityStatus_Completed", resourceCulture);
            }
        }
        
        public static string ActivityStatus_Started {
            get {
                return ResourceManager.GetString("ActivityStatus_Started", resourceCulture);
            }
        }
        
        public static string ActivitySubject_Error {
            get {
                return ResourceManager.GetString("ActivitySubject_Error", resourceCulture);
            }
        }
        
        public static string ActivitySubject_Job {
            get {
                return ResourceManager.GetString("ActivitySubject_Job", resourceCulture);
            }
        }
        
        public static string ActivitySubject_Setup {
            get {
                return ResourceManager.GetString("ActivitySubject_Setup", resourceCulture);
            }
        }
        
        public static string ActivityUpdateString {
            get {
                return ResourceManager.GetString("ActivityUpdateString", resourceCulture);
            }
        }
        
        public static string JobType_CompletedJob {
            get {
                return ResourceManager.GetString("JobType_CompletedJob", resourceCulture);
            }
        }
        
        public static string JobType_CompletedSetup {
            get {
                return ResourceManager.GetString("JobType_CompletedSetup", resourceCulture);
            }
        }
        
        public static string JobType_PartialJob {
            get {
                return ResourceManager.GetString("JobType_PartialJob", resourceCulture);
            }
        }
        
        public static string JobType_PartialSetup {
            get {
                return ResourceManager.GetString("JobType_PartialSetup", resourceCulture);
            }
        }
        
        public static string JobType_StartJob {
            get {
                return ResourceManager.GetString("JobType_StartJob", resourceCulture);
            }
        }
        
        public static string JobType_StartSetup {
            get {
                return ResourceManager.GetString("JobType_StartSetup", resourceCulture);
            }
        }
        
        public static string Query_BatchNumberAutopick {
            get {
                return ResourceManager.GetString("Query_BatchNumberAutopick", resourceCulture);
            }
        }
        
        public static string Query_FilteredResources {
            get {
                return ResourceManager.GetString("Query_FilteredResources", resourceCulture);
            }
        }
        
        public static string Query_FormattedSearchActivityLineNum {
            get {
                return ResourceManager.GetString("Query_FormattedSearchActivityLineNum", resourceCulture);
            }
        }
        
        public static string Query_FormattedSearchActivityResourceCode {
            get {
                return ResourceManager.GetString("Query_FormattedSearchActivityResourceCode", resourceCulture);
            }
        }
        
        public static string Query_FormattedSearchActivityResourceName {
            get {
                return ResourceManager.GetString("Query_FormattedSearchActivityResourceName", resourceCulture);
            }
        }
        
        public static string Query_RunningJobRatios {
            get {
                return ResourceManager.GetString("Query_RunningJobRatios", resourceCulture);
            }
        }
        
        public static string Query_RunningJobs {
            get {
                return ResourceManager.GetString("Query_RunningJobs", resourceCulture);
            }
        }
        
        public static string Query_SerialNumberAutopick {
            get {
                return ResourceManager.GetString("Query_SerialNumberAutopick", resourceCulture);
            }
        }
        
        public static string QueryDesc_BatchNumberAutopick {
            get {
                return ResourceManager.GetString("QueryDesc_BatchNumberAutopick", resourceCulture);
            }
        }
        
        public static string QueryDesc_FilteredResources {
            get {
                return ResourceManager.GetString("QueryDesc_FilteredResources", resourceCulture);
            }
        }
        
        public static string QueryDesc_FormattedSearchActivityLineNum {
            get {
                return ResourceManager.GetString("QueryDesc_FormattedSearchActivityLineNum", resourceCulture);
            }
        }
        
        public static string QueryDesc_FormattedSearchActivityResourceCode {
            get {
                return ResourceManager.GetString("QueryDesc_FormattedSearchActivityResourceCode", resourceCulture);
            }
        }
        
        public static string QueryDesc_FormattedSearchActivityResourceName {
            get {
                return ResourceManager.GetString("QueryDesc_FormattedSearchActivityResourceName", resourceCulture);
            }
        }
        
        public static string QueryDesc_RunningJobRatios {
            get {
                return ResourceManager.GetString("QueryDesc_RunningJobRatios", resourceCulture);
            }
        }
        
        public static string QueryDesc_RunningJobs {
            get {
                return ResourceManager.GetString("QueryDesc_RunningJobs", resourceCulture);
            }
        }
        
        public static string QueryDesc_SerialNumberAutopick {
            get {
                return ResourceManager.GetString("QueryDesc_SerialNumberAutopick", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
