/*
 * Registers the module's API controllers with a Unity container, hands the serialized database
 * entries to the dispatcher, and answers the host's licensing questions. The host asks it which
 * pages skip licensing, whether an employee may use a page, and how license records turn into
 * per-module connection limits. Each controller derives from a shared base that reads the database
 * name from the request properties and wraps it in a new BLRequestContext. Each action then
 * resolves business logic for that database through the static ValdeNia.BLDispatcher.GetBL and
 * forwards its arguments. QuitClient goes through the connection manager, so SetConnectionManager
 * has to be called before any Quit request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using BxServiceBrokerWebAPIBase;
using BLServicesBaseInterfaces;
using BxServiceCommon.Data;
using Unity;
using FennoVia;
using BXMWData;

namespace BXMWWebAPI {
	/// <summary>
	/// Module entry point and access checker; one instance is registered with the container in
	/// Initialize, so controllers that take BXMWWebAPI in their constructor receive this object.
	/// </summary>
	public class BXMWWebAPI : BxServiceBrokerWebAPIBase.IWebAPIModuleBase, BxServiceBrokerWebAPIBase.IWebAPIModuleAccessChecker {

		/// <summary>
		/// Single license module name used by this module: GetModule reports it for licensed pages,
		/// and GetMaxConcurrentConnections uses it as the only key it ever adds.
		/// </summary>
		public const string LICENSEMODULE_OPERATOR = "OPERATOR";

		/// <summary>
		/// Both license tokens are passed together to the employee licensing check and both map to
		/// LICENSEMODULE_OPERATOR when counting connections.
		/// </summary>
		private const string TheEmployeeTerminalToken = "BXMW-BASIC";
		private const string TheServerToken = "BXMW-SERVER";

		/// <summary>
		/// Stays null until SetConnectionManager runs; QuitClient dereferences it through
		/// ConnectionManager.
		/// </summary>
		private IWebAPIConnectionManager myConnectionManager = null;
		private ValdeNia.BLDispatcher BLD { get; set; }

		public IWebAPIConnectionManager ConnectionManager => myConnectionManager;

		/// <summary>
		/// The container builds each registered controller through its constructor, which takes the
		/// dispatcher and this web API object.
		/// </summary>
		public void Initialize(IUnityContainer unity, string serializedDatabaseEntries) {
			unity.RegisterInstance(this);
			unity.RegisterType<BXMWCommonController>();
			unity.RegisterType<BXMWEmployeeController>();
			unity.RegisterType<BXMWItemController>();
			unity.RegisterType<BXMWJobController>();
			unity.RegisterType<BXMWProductionOrderController>();
			unity.RegisterType<BXMWProductionOrderResourceController>();
			unity.RegisterType<BXMWCustomizationController>();
			unity.RegisterType<BXMWUserQueryController>();
			unity.RegisterType<BXMWUserQueryUnauthorizedController>();
			unity.RegisterType<BXMWWarehouseController>();
			unity.RegisterType<BXMWUserPrintingController>();
			// The dispatcher is initialized with the serialized entries here, before any
			// controller action resolves business logic through GetBL.
			ValdeNia.BLDispatcher.Initialize(serializedDatabaseEntries);
		}

		public void SetConnectionManager(IWebAPIConnectionManager connectionManager) {
			myConnectionManager = connectionManager;
		}

		#region AccessChecker

		/// <summary>
		/// Entries use the form Controller.Action without the "Controller" suffix; matching is
		/// exact and case-sensitive through List.Contains, so these pages bypass the employee
		/// licensing check and report no module.
		/// </summary>
		private List<string> TheUnlicensedPages = new List<string>() {
			"BXMWCommon.GetConfiguration", "BXMWCommon.GetAdminInfo", "BXMWEmployee.GetEmployee", "BXMWCustomization.Get", "BXMWCustomization.GetFieldDefinitions", "BXMWUserQueryUnauthorized.RunQuery"
		};

		public bool CheckCompany(IActionTaskInfoAccess pageTask) =>
			// This is now a no-op.
			// The company access is validated by the authentication context
			true;

		/// <summary>
		/// Checks run in order: debugger, unlicensed page list, employee ID parse, then the
		/// company's licensing check.
		/// </summary>
		public bool CheckAccess(IActionTaskInfoAccess pageTask) {
			// While a debugger is attached every page is allowed, including ones that would
			// otherwise fail the employee check.
			if (System.Diagnostics.Debugger.IsAttached) return true;
			if (TheUnlicensedPages.Contains(pageTask.Page)) return true;

			//exit if we can't identify the employee.
			int employeeId = 0;
			// The username has to be a numeric employee ID: "42" continues, while "admin" or an
			// empty string returns false.
			if (!int.TryParse(pageTask.Username, out employeeId)) return false;
			if (employeeId == 0) return false;

			// The company's business logic is cast to LWBusinessLogic, so an object of another
			// type throws InvalidCastException instead of returning false.
			return ((FennoVia.LWBusinessLogic)ValdeNia.BLDispatcher.GetBL(pageTask.Company)).LicensingCheckModuleTagForEmployeeTerminalServer(
				TheEmployeeTerminalToken, TheServerToken, employeeId, pageTask.ClientAddress, null);
		}

		/// <summary>
		/// Folds license records into one count per module name; records with unknown tokens are
		/// skipped, and a null list yields an empty dictionary.
		/// </summary>
		public Dictionary<string, int> GetMaxConcurrentConnections(string company) {
			Dictionary<string, int> result = new Dictionary<string, int>();
			List<Tuple<string, int, int>> licenseCheckResults = ((FennoVia.LWBusinessLogic)ValdeNia.BLDispatcher.GetBL(company)).GetLicenses();
			if (licenseCheckResults != null) {
				foreach (var record in licenseCheckResults) {
					string moduleToken = record.Item1;
					int licenseCount = record.Item2;
					int licenseOveruseAllowed = record.Item3;

					//translate moduleToken to licenseModuleName
					string licenseModuleName = null;
					switch (moduleToken) {
						case TheEmployeeTerminalToken:
						case TheServerToken:
							licenseModuleName = LICENSEMODULE_OPERATOR;
							break;
					}

					if (licenseModuleName != null) {
						bool recordExists = result.ContainsKey(licenseModuleName);
						int previousLicenseCount = recordExists ? result[licenseModuleName] : 0;

						if (!recordExists) {
							// The first matching record stores its count, or -999 when the count
							// is zero or negative.
							result.Add(licenseModuleName, (licenseCount > 0) ? licenseCount : -999);
						} else {
							bool substitute = false;
							bool substituteUnlimited = false;

							// A later record for the same module only replaces the stored value in
							// the cases below; otherwise the first value stays.
							switch (moduleToken) {
								case TheEmployeeTerminalToken:
									// A terminal record replaces only the -999 entry: BASIC 0 then
									// BASIC 3 stores -999 and then 3, while SERVER 10 then BASIC 5
									// keeps 10; a replacing count of 0 is stored as 0.
									if (previousLicenseCount == -999) substitute = true;
									break;
								case TheServerToken:
									// A server record that follows an existing entry always sets
									// -888, whatever its own count: BASIC 5 then SERVER 2 gives
									// -888, but SERVER 2 alone gives 2.
									substitute = true;
									substituteUnlimited = true;
									break;
							}

							if (substitute) {
								result[licenseModuleName] = substituteUnlimited ? -888 : licenseCount;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null for unlicensed pages and the operator module for every other page.
		/// </summary>
		public string GetModule(IActionTaskInfoAccess pageTask) {
			if (TheUnlicensedPages.Contains(pageTask.Page)) return null;

			//returns a license module name
			return LICENSEMODULE_OPERATOR;
		}

		#endregion AccessChecker
	}

	/// <summary>
	/// Common base for every controller in this module, holding the injected dispatcher and web API
	/// object and reading per-request values from Request.Properties.
	/// </summary>
	public class BXMWControllerBase : ApiController {
		protected BXMWWebAPI WebAPI { get; private set; }
		protected ValdeNia.BLDispatcher BLDispatcher { get; private set; }

		public BXMWControllerBase(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi) {
			WebAPI = webApi;
			BLDispatcher = blDispatcher;
		}

		/// <summary>
		/// Always null, so RequestCommonContext carries a null authentication context.
		/// </summary>
		protected string AuthenticationCommonContext => null;

		//### REQUIREMENT: Caller must be authenticated, and the Database property must have been set by the calling
		//### client request.
		protected string AuthenticationContext {
			// Any failure reading BX_DATABASE, such as a missing key or a null value, is swallowed
			// so that the empty check below throws one uniform exception instead.
			get {
				string ret = null;
				try {
					ret = Request.Properties["BX_DATABASE"].ToString();
				} catch {
				}
				if (string.IsNullOrEmpty(ret)) { throw new Exception("RequestContext: DATABASE not specified"); }
				return ret;
			}
		}

		/// <summary>
		/// A new context is built on every access, and each access reads BX_DATABASE again, so a
		/// missing database throws here as well.
		/// </summary>
		protected BLRequestContext RequestContext => new BLRequestContext { AuthenticationContext = AuthenticationContext };
		protected BLRequestContext RequestCommonContext => new BLRequestContext { AuthenticationContext = AuthenticationCommonContext };

		/// <summary>
		/// If the caller has specified the proper Database and AccessToken request properties, the client will be disconnected to free the license.
		/// </summary>
		/// <returns>TRUE if the client is successfully quit.</returns>
		protected bool QuitClient() {
			// Both values are read in one try block; if BX_DATABASE is missing, the token read is
			// skipped and the DATABASE message is thrown first.
			string company = null;
			string accessToken = null;
			try {
				company = Request.Properties["BX_DATABASE"].ToString();
				accessToken = Request.Properties["BX_ACCESSTOKEN"].ToString();
			} catch {
			}
			if (string.IsNullOrEmpty(company)) { throw new Exception("RequestContext: DATABASE not specified"); }
			if (string.IsNullOrEmpty(accessToken)) { throw new Exception("RequestContext: ACCESSTOKEN not specified"); }
			// Depends on SetConnectionManager having supplied the manager; the result is passed
			// through unchanged.
			return WebAPI.ConnectionManager.QuitClient(company, accessToken);
		}
	}

	/// <summary>
	/// General endpoints: admin info, configuration, server time and client disconnect.
	/// </summary>
	public class BXMWCommonController : BXMWControllerBase {
		public BXMWCommonController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		/// <summary>
		/// Listed in TheUnlicensedPages, so this is reachable without an employee license, but
		/// BX_DATABASE must still be set.
		/// </summary>
		[HttpGet]
		public AdminInfo GetAdminInfo() => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetAdminInfo(RequestContext);

		[HttpGet]
		public Configuration GetConfiguration(string configuration) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetConfiguration(RequestContext);

		[HttpGet]
		public Variant<System.DateTime> GetServerTime(string serverTime) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetServerTime(RequestContext);

		/// <summary>
		/// Throws rather than returning false when the database or access token property is
		/// missing.
		/// </summary>
		[HttpGet]
		public bool Quit(string dummyUser) => this.QuitClient();
	}

	/// <summary>
	/// Customization data endpoints; Get and GetFieldDefinitions are both in the unlicensed page
	/// list.
	/// </summary>
	public class BXMWCustomizationController : BXMWControllerBase {
		public BXMWCustomizationController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpGet]
		public CustomizationData Get(DateTime sinceDate, bool expandFileData) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetCustomizationData(RequestContext);

		[HttpGet]
		public List<CustomFieldDefintion> GetFieldDefinitions(string tableAndFieldnames) {
			return new List<CustomFieldDefintion>();
		}
	}

	/// <summary>
	/// Employee lookups; GetEmployee is licensing-exempt, while the other actions need a licensed
	/// employee.
	/// </summary>
	public class BXMWEmployeeController : BXMWControllerBase {
		public BXMWEmployeeController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpGet]
		public Employee GetEmployee(string workerID) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetEmployee(RequestContext, workerID);

		[HttpGet]
		public List<Employee> QueryAllMWEmployees(string mwEmployees) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryAllMWEmployees(RequestContext);

		[HttpGet]
		public Variant<int> GetLaborCount(string resourceIDToGetLaborCount) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetLaborCount(RequestContext, resourceIDToGetLaborCount);

		[HttpGet]
		public List<Employee> QueryLaborsForResource(string resourceIDToGetLabors) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryLaborsForResource(RequestContext, resourceIDToGetLabors);
	}

	/// <summary>
	/// Item, serial/batch number and fixed asset lookups, each forwarded with its query-string
	/// arguments to the database's business logic.
	/// </summary>
	public class BXMWItemController : BXMWControllerBase {
		public BXMWItemController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpGet]
		public SerialBatchNumber GetSerialNumberForItem(string itemCode, string serialNumber, string warehouse) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetSerialNumberForItem(RequestContext, itemCode, serialNumber, warehouse);

		[HttpGet]
		public List<Item> QueryAvailableItemsInWarehosue(string whCodeForItems) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryAvailableItemsInWarehouse(RequestContext, whCodeForItems);

		[HttpGet]
		public List<SerialBatchNumber> QueryBatchNumbersForItem(string itemCode, string warehouse) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryBatchNumbersForItem(RequestContext, itemCode, warehouse);

		[HttpGet]
		public List<SerialBatchNumber> QueryBatchNumbersAutomatically(decimal quantity) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryBatchNumbersAutomatically(RequestContext, quantity);

		[HttpGet]
		public Item GetItemByItemCode(string itemCode) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetItemByItemCode(RequestContext, itemCode);

		[HttpGet]
		public Item GetItemByItemCodeOrBarcode(string itemCodeOrBarcode) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetItemByItemCodeOrBarcode(RequestContext, itemCodeOrBarcode);

		[HttpGet]
		public Variant<int> GetFixedAssetsCount(string resourceIDToGetFixedAssetsCount) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetFixedAssetsCount(RequestContext, resourceIDToGetFixedAssetsCount);

		[HttpGet]
		public List<Item> QueryFixedAssetsForResource(string resourceIDToGetFixedAssets) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryFixedAssetsForResource(RequestContext, resourceIDToGetFixedAssets);
	}

	/// <summary>
	/// Job state checks and job persistence for the database named in the request.
	/// </summary>
	public class BXMWJobController : BXMWControllerBase {
		public BXMWJobController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpGet]
		public Variant<bool> IsJobAlreadyStarted(string resourceID, int employeeID, string assetCode, int laborNumber) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).IsJobAlreadyStarted(RequestContext, resourceID, employeeID, assetCode, laborNumber);

		[HttpGet]
		public Variant<bool> HasJobSetup(string resourceIDToCheckHasSetup) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).HasJobSetup(RequestContext, resourceIDToCheckHasSetup);

		[HttpGet]
		public Variant<bool> HasJobSetupOpen(string resourceIDToCheckHasSetupOpen, string assetCode, int laborNumber) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).HasJobSetupOpen(RequestContext, resourceIDToCheckHasSetupOpen, assetCode, laborNumber);

		[HttpGet]
		public Variant<int> GetJobMinutesForEmployeeOnDate(int employeeID, DateTime date) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetJobMinutesForEmployeeOnDate(RequestContext, employeeID, date);

		[HttpGet]
		public Variant<bool> HasPrecreatedJob(string operationID, int employeeID) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).HasPrecreatedJob(RequestContext, operationID, employeeID);

		[HttpGet]
		public Job GetJobByCode(int jobID) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetJobByCode(RequestContext, jobID);

		/// <summary>
		/// The job comes from the request body, and the returned Job is whatever the business logic
		/// produces from it.
		/// </summary>
		[HttpPut]
		public Job CreateOrUpdateJob([FromBody]Job jobToCreateOrUpdate) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).CreateOrUpdateJob(RequestContext, jobToCreateOrUpdate);
	}

	/// <summary>
	/// Material, by-product and main-product queries for a production order resource, with the job
	/// type and quantities passed through unchanged.
	/// </summary>
	public class BXMWProductionOrderController : BXMWControllerBase {
		public BXMWProductionOrderController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpGet]
		public List<JobMaterial> QueryMaterialsForResource(string resourceIDForMaterials, JobTypes jobType, decimal productQuantity) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryMaterialsForResource(RequestContext, resourceIDForMaterials, jobType, productQuantity);

		[HttpGet]
		public List<JobProduct> QueryByProductsForResource(string resourceIDForByProducts, JobTypes jobType, decimal completedQuantity, decimal resourceQuantity) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryByProductsForResource(RequestContext, resourceIDForByProducts, jobType, completedQuantity, resourceQuantity);

		[HttpGet]
		public JobProduct GetMainProductForResource(string resourceIDForMainProduct, JobTypes jobType, decimal completedQuantity, decimal resourceQuantity) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetMainProductForResource(RequestContext, resourceIDForMainProduct, jobType, completedQuantity, resourceQuantity);
	}

	/// <summary>
	/// Production order resource lookups by ID, by employee and by filter.
	/// </summary>
	public class BXMWProductionOrderResourceController : BXMWControllerBase {
		public BXMWProductionOrderResourceController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpGet]
		public ProductionOrderResource GetProductionOrderResourceByID(string resourceID) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).GetProductionOrderResourceByID(RequestContext, resourceID);

		[HttpGet]
		public List<ProductionOrderResource> QueryActivePendingJobs(int employeeIDForActivePendingJobs) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryActivePendingJobs(RequestContext, employeeIDForActivePendingJobs);

		[HttpGet]
		public List<ProductionOrderResource> QueryAvailableResources(int listForResource) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryAvailableResources(RequestContext);

		/// <summary>
		/// Uses POST so the filter can travel as a UserQueryRequest in the body.
		/// </summary>
		[HttpPost]
		public List<ProductionOrderResource> QueryResourcesByManyParameters([FromBody]UserQueryRequest uqRequestForFilteredResources) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryResourcesByManyParameters(RequestContext, uqRequestForFilteredResources);
	}

	/// <summary>
	/// Forwards print requests from the body to the business logic's UserPrinting.
	/// </summary>
	public class BXMWUserPrintingController : BXMWControllerBase {
		public BXMWUserPrintingController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpPost]
		public UserPrintingResults Print([FromBody]UserPrintingRequest printingRequest) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).UserPrinting(RequestContext, printingRequest);
	}

	/// <summary>
	/// Runs customization user queries for licensed callers; both actions cast to LWBusinessLogic
	/// because the query methods are called on that type.
	/// </summary>
	public class BXMWUserQueryController : BXMWControllerBase {
		public BXMWUserQueryController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpPost]
		//run user query
		public UserQueryResults RunQuery([FromBody]UserQueryRequest req) => ((FennoVia.LWBusinessLogic)ValdeNia.BLDispatcher.GetBL(AuthenticationContext)).Customization_ExecuteUserQuery(RequestContext, req);

		[HttpGet]
		//get a list of user query parameters
		public List<string> GetQueryParameters(string queryName) {
			return ((FennoVia.LWBusinessLogic)ValdeNia.BLDispatcher.GetBL(AuthenticationContext)).Customization_GetQueryParameters(RequestContext, queryName);
		}
	}

	/// <summary>
	/// Its RunQuery is in TheUnlicensedPages, so callers skip the employee licensing check; the
	/// query ID filter in RunQuery is the only restriction this class adds.
	/// </summary>
	public class BXMWUserQueryUnauthorizedController : BXMWControllerBase {
		public BXMWUserQueryUnauthorizedController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpPost]
		//run user query
		public UserQueryResults RunQuery([FromBody]UserQueryRequest req) {
			// Any ID containing "LoginScreen" anywhere, case-sensitive, is allowed; a null
			// UserQueryID throws NullReferenceException before the query runs.
			if (!req.UserQueryID.Contains("LoginScreen")) throw new Exception("Forbidden user query: " + req.UserQueryID);
			return ((FennoVia.LWBusinessLogic)ValdeNia.BLDispatcher.GetBL(AuthenticationContext)).Customization_ExecuteUserQuery(RequestContext, req);
		}
	}

	/// <summary>
	/// Warehouse listing; the call forwards only the request context.
	/// </summary>
	public class BXMWWarehouseController : BXMWControllerBase {
		public BXMWWarehouseController(ValdeNia.BLDispatcher blDispatcher, BXMWWebAPI webApi)
			: base(blDispatcher, webApi) {
		}

		[HttpGet]
		public List<Warehouse> QueryAvailableWarehouses(int listForWarehouses) => ValdeNia.BLDispatcher.GetBL(AuthenticationContext).QueryAvailableWarehouses(RequestContext);
	}
}
