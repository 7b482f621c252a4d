#region Using directives


using FennoVia;

using SAPbobsCOM;

#endregion

namespace ValdeNia.BusinessObjects
{
	/// <summary>
	/// Stores the descriptor information for activities, needed for synchronized data exchange.
	/// </summary>
	public class ActivityDescriptors
	{
		/// <summary>
		/// Gets or sets the mobile worker type.
		/// </summary>
		/// <value>The type of the mobile worker.</value>
		public string	MobileWorkerType	{ get; set; }


		/// <summary>
		/// Subject for activities of the corresponding type.
		/// </summary>
		/// <value>The job subject.</value>
		public short	JobSubject 			{ get; set; }

		/// <summary>
		/// Subject for activities of the corresponding type.
		/// </summary>
		/// <value>The setup subject.</value>
		public short	SetupSubject 		{ get; set; }

		/// <summary>
		/// Subject for activities of the corresponding type.
		/// </summary>
		/// <value>The error subject.</value>
		public short    ErrorSubject 		{ get; set; }

		/// <summary>
		/// Status for activities of the corresponding type.
		/// </summary>
		/// <value>The status of the started.</value>
		public int  	StartedStatus 		{ get; set; }

		/// <summary>
		/// Status for activities of the corresponding type.
		/// </summary>
		/// <value>The status of the partial.</value>
		public int  	PartialStatus 		{ get; set; }
		/// <summary>
		/// Status for activities of the corresponding type.
		/// </summary>
		/// <value>The status of the completed.</value>
		public int  	CompletedStatus 	{ get; set; }


		/// <summary>
		/// Subject for activities of the corresponding type, company mode.
		/// </summary>
		/// <value>The company job subject.</value>
		public short?  	CompanyJobSubject 	{ get; set; }

		/// <summary>
		/// Subject for activities of the corresponding type, company mode.
		/// </summary>
		/// <value>The company setup subject.</value>
		public short?  	CompanySetupSubject { get; set; }

		/// <summary>
		/// Subject for activities of the corresponding type, company mode.
		/// </summary>
		/// <value>The company error subject.</value>
		public short? 	CompanyErrorSubject { get; set; }

		/// <summary>
		/// Status for activities of the corresponding type, company mode.
		/// </summary>
		/// <value>The status of the company started.</value>
		public int? 	CompanyStartedStatus { get; set; }
		/// <summary>
		/// Status for activities of the corresponding type, company mode.
		/// </summary>
		/// <value>The status of the company partial.</value>
		public int? 	CompanyPartialStatus 	{ get; set; }
		/// <summary>
		/// Status for activities of the corresponding type, company mode.
		/// </summary>
		/// <value>The status of the company completed.</value>
		public int? 	CompanyCompletedStatus 	{ get; set; }
	}
}
