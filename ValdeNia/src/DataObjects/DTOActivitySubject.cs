/*
 * Holds an activity subject record whose setters store a value and raise the matching DirtyFields
 * flag only when it differs from the current one. The flags therefore name the properties changed
 * since construction or the last ResetDirtyFields call. The data source is a nullable value of the
 * nested VVDataSource enum, so null stays distinct from Unknown.
 */
using FennoVia;
using System.Diagnostics;
namespace ValdeNia.DataObjects
{
    public class DTOActivitySubject : LWDataTransferObject
    {
        #region Constructors and Destructors
        public DTOActivitySubject()
        {
            // Creates DirtyFields before any setter can dereference it.
            ResetDirtyFields();
        }
        #endregion


        #region Properties
        public DirtyFieldsClass DirtyFields { get; private set; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short myCode;
        public short Code
        {
            get
            {
                return myCode;
            }
            set
            {
                // Code starts at 0, so assigning 0 to a fresh object is not recorded as a change.
                // Assigning 3 stores 3 and sets its flag to true.
                if (myCode != value)
                {
                    myCode = value;
                    DirtyFields.Code = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myName;
        public string Name
        {
            get
            {
                return myName;
            }
            set
            {
                // String != compares contents, so assigning an equal string held in a different
                // instance does not mark Name dirty. Null and an empty string count as different.
                if (myName != value)
                {
                    myName = value;
                    DirtyFields.Name = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short myRelatedType;
        public short RelatedType
        {
            get
            {
                return myRelatedType;
            }
            set
            {
                if (myRelatedType != value)
                {
                    myRelatedType = value;
                    DirtyFields.RelatedType = true;
                }
            }
        }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private VVDataSource? myDataSource;
    public VVDataSource? DataSource
    {
      get
      {
        return myDataSource;
      }
      set
      {
        // Nullable comparison: changing null to Unknown (0) raises the flag, and so does changing
        // Unknown back to null.
        if (myDataSource != value)
        {
          myDataSource = value;
          DirtyFields.DataSource = true;
        }
      }
    }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short? myUserSignature;
        public short? UserSignature
        {
            get
            {
                return myUserSignature;
            }
            set
            {
                if (myUserSignature != value)
                {
                    myUserSignature = value;
                    DirtyFields.UserSignature = true;
                }
            }
        }

        #endregion


        #region Public methods
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
        #endregion


        #region Nested Classes

        public class DirtyFieldsClass
        {
            #region Constructors and Destructors
            public DirtyFieldsClass()
            {
            }
            #endregion


            #region Properties
            public bool Code { get; set; }

            public bool Name { get; set; }

            public bool RelatedType { get; set; }

            public bool DataSource { get; set; }

            public bool UserSignature { get; set; }
            #endregion
        }
        #endregion

    /// <summary>
    /// Nested inside DTOActivitySubject, so it is a separate type from any like-named enum nested
    /// in another class, and values cannot be assigned across such types without a cast. Unknown is
    /// 0, the default of a non-nullable VVDataSource.
    /// </summary>
    public enum VVDataSource
    {
      Unknown = 0,
      Interface = 1,
      Update = 2,
      Import = 3,
      DIAPI = 4,
      DocGenerationWizard = 5,
      RestoreWizard = 6,
      PartnerImplementation = 7,
      YearTransfer = 8,
    }
    }
}
