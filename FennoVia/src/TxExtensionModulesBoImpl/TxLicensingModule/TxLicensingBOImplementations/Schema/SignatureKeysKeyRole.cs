namespace TxExtensionModulesBoImpl.TxLicensingModule.TxLicensingBOImplementations.Schema
{
	#region XmlTypeAttribute

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://tempuri.org/SignatureKeys.xsd")]
	public enum SignatureKeysKeyRole
	{
		All,

		Temporary,
	}

	#endregion
}
