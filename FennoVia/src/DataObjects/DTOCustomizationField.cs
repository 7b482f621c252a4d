/*
 * Holds the settings of one customizable field as a data transfer object, along with a record of
 * which properties changed. Every setter compares the new value with its backing field. Only when
 * they differ does it store the value and set the flag of the same name in the nested
 * DirtyFieldsClass. The constructor calls ResetDirtyFields so that DirtyFields exists before any
 * setter runs. Flags stay raised until ResetDirtyFields swaps in a fresh flags object, even when a
 * value is changed back.
 */
using System;
namespace FennoVia.DataObjects
{
    public class DTOCustomizationField: LWDataTransferObject
    {
        /// <summary>
        /// Members carry explicit numbers from 0 to 5, so their integer values stay fixed if the
        /// list is reordered. None is 0 and is therefore the value of a new instance.
        /// </summary>
        public enum VVFieldDisplayType {None = 0,Address = 1,GPSCoordinate = 2,LinkToWeb = 3,Telephone = 4,Email = 5}
        /// <summary>
        /// Members are numbered explicitly from 0 to 13. String is 0, so a new instance reports
        /// FieldType as String without its flag being set.
        /// </summary>
        public enum VVFieldType {String = 0,Date = 1,FileName = 2,Folder = 3,Image = 4,Button = 5,Time = 6,Value = 7,Measurement = 8,Quantity = 9,Percent = 10,Price = 11,Integer = 12,Boolean = 13}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myDataRepeater;
        /// <summary>
        /// Nullable, so that no value can be told apart from a stored 0; the same holds for
        /// EditSize and SortOrder.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myDecimalPlaces;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myDefaultValue;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myEditSize;
        /// <summary>
        /// A plain enum rather than a nullable one, so it always has a value and starts at None.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private VVFieldDisplayType myFieldDisplayType;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myFieldName;
        /// <summary>
        /// Also a plain enum, starting at String.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private VVFieldType myFieldType;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myFolderName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myLabel;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myLanguageCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myModule;
        /// <summary>
        /// OnExternalForm, ReadOnly and Visible all start false, so a new instance has Visible
        /// false until it is set to true, which also raises its flag.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool myOnExternalForm;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myPositionData;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool myReadOnly;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myScreen;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? mySortOrder;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myTableName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myValidValues;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool myVisible;
        public DTOCustomizationField()
        {
            ResetDirtyFields();
        }
        /// <summary>
        /// Read by callers to learn which of the twenty-one properties changed; the private setter
        /// leaves replacement to ResetDirtyFields.
        /// </summary>
        public DirtyFieldsClass DirtyFields {get;private set;}
        public string Code
        {
            get {return myCode;}
            set
            {
                // String comparison is ordinal on contents, so values that differ only by letter
                // case are unequal and a case-only change of Code is flagged.
                if (myCode != value)
                {
                    myCode = value;
                    DirtyFields.Code = true;
                }
            }
        }
        public string Name
        {
            get {return myName;}
            set
            {
                if (myName != value)
                {
                    myName = value;
                    DirtyFields.Name = true;
                }
            }
        }
        public string DataRepeater
        {
            get {return myDataRepeater;}
            set
            {
                if (myDataRepeater != value)
                {
                    myDataRepeater = value;
                    DirtyFields.DataRepeater = true;
                }
            }
        }
        public int? DecimalPlaces
        {
            get {return myDecimalPlaces;}
            set
            {
                // For int?, null and 0 are unequal, so changing DecimalPlaces from null to 0 marks
                // it dirty, while changing it from 2 to 2 does not.
                if (myDecimalPlaces != value)
                {
                    myDecimalPlaces = value;
                    DirtyFields.DecimalPlaces = true;
                }
            }
        }
        public string DefaultValue
        {
            get {return myDefaultValue;}
            set
            {
                // DefaultValue is stored as given, without conversion or any check against
                // FieldType.
                if (myDefaultValue != value)
                {
                    myDefaultValue = value;
                    DirtyFields.DefaultValue = true;
                }
            }
        }
        public int? EditSize
        {
            get {return myEditSize;}
            set
            {
                if (myEditSize != value)
                {
                    myEditSize = value;
                    DirtyFields.EditSize = true;
                }
            }
        }
        public VVFieldDisplayType FieldDisplayType
        {
            get {return myFieldDisplayType;}
            set
            {
                // A fresh instance already holds None, so assigning None leaves the flag clear.
                // Any other member, or any integer cast to the enum, counts as a change.
                if (myFieldDisplayType != value)
                {
                    myFieldDisplayType = value;
                    DirtyFields.FieldDisplayType = true;
                }
            }
        }
        public string FieldName
        {
            get {return myFieldName;}
            set
            {
                if (myFieldName != value)
                {
                    myFieldName = value;
                    DirtyFields.FieldName = true;
                }
            }
        }
        public VVFieldType FieldType
        {
            get {return myFieldType;}
            set
            {
                // Same rule as FieldDisplayType: assigning String to a new instance is not
                // recorded, and any other value is.
                if (myFieldType != value)
                {
                    myFieldType = value;
                    DirtyFields.FieldType = true;
                }
            }
        }
        public string FolderName
        {
            get {return myFolderName;}
            set
            {
                if (myFolderName != value)
                {
                    myFolderName = value;
                    DirtyFields.FolderName = true;
                }
            }
        }
        public string Label
        {
            get {return myLabel;}
            set
            {
                if (myLabel != value)
                {
                    myLabel = value;
                    DirtyFields.Label = true;
                }
            }
        }
        public string LanguageCode
        {
            get {return myLanguageCode;}
            set
            {
                if (myLanguageCode != value)
                {
                    myLanguageCode = value;
                    DirtyFields.LanguageCode = true;
                }
            }
        }
        public string Module
        {
            get {return myModule;}
            set
            {
                if (myModule != value)
                {
                    myModule = value;
                    DirtyFields.Module = true;
                }
            }
        }
        public bool OnExternalForm
        {
            get {return myOnExternalForm;}
            set
            {
                // Bool comparison means only a switch from true to false or from false to true
                // raises the flag.
                if (myOnExternalForm != value)
                {
                    myOnExternalForm = value;
                    DirtyFields.OnExternalForm = true;
                }
            }
        }
        public string PositionData
        {
            get {return myPositionData;}
            set
            {
                // PositionData is kept as a string; the setter compares it by content only and
                // does not parse it.
                if (myPositionData != value)
                {
                    myPositionData = value;
                    DirtyFields.PositionData = true;
                }
            }
        }
        public bool ReadOnly
        {
            get {return myReadOnly;}
            set
            {
                // Starts false, so setting ReadOnly to false on a fresh instance leaves it
                // unflagged.
                if (myReadOnly != value)
                {
                    myReadOnly = value;
                    DirtyFields.ReadOnly = true;
                }
            }
        }
        public string Screen
        {
            get {return myScreen;}
            set
            {
                if (myScreen != value)
                {
                    myScreen = value;
                    DirtyFields.Screen = true;
                }
            }
        }
        public int? SortOrder
        {
            get {return mySortOrder;}
            set
            {
                // Changing SortOrder from 5 to null counts as a change and raises the flag, just
                // as changing it from null to 5 does.
                if (mySortOrder != value)
                {
                    mySortOrder = value;
                    DirtyFields.SortOrder = true;
                }
            }
        }
        public string TableName
        {
            get {return myTableName;}
            set
            {
                if (myTableName != value)
                {
                    myTableName = value;
                    DirtyFields.TableName = true;
                }
            }
        }
        public string ValidValues
        {
            get {return myValidValues;}
            set
            {
                // ValidValues is stored as one string as given. An empty string and null differ,
                // so replacing null with an empty string marks it dirty.
                if (myValidValues != value)
                {
                    myValidValues = value;
                    DirtyFields.ValidValues = true;
                }
            }
        }
        public bool Visible
        {
            get {return myVisible;}
            set
            {
                // On a new instance Visible is false, so setting it to true raises the flag, while
                // setting it to false does not.
                if (myVisible != value)
                {
                    myVisible = value;
                    DirtyFields.Visible = true;
                }
            }
        }
        /// <summary>
        /// Clears all twenty-one flags at once by replacing the flags object; property values stay
        /// as they are.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
        /// <summary>
        /// Holds one flag per outer property, with a matching name. A new property needs its own
        /// flag here and the assignment in its setter.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool DataRepeater { get; set; }
            public bool DecimalPlaces { get; set; }
            public bool DefaultValue { get; set; }
            public bool EditSize { get; set; }
            public bool FieldDisplayType { get; set; }
            public bool FieldName { get; set; }
            public bool FieldType { get; set; }
            public bool FolderName { get; set; }
            public bool Label { get; set; }
            public bool LanguageCode { get; set; }
            public bool Module { get; set; }
            public bool OnExternalForm { get; set; }
            public bool PositionData { get; set; }
            public bool ReadOnly { get; set; }
            public bool Screen { get; set; }
            public bool SortOrder { get; set; }
            public bool TableName { get; set; }
            public bool ValidValues { get; set; }
            public bool Visible { get; set; }
        }
    }
}
