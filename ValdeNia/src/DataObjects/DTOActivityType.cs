/*
 * Holds an activity type record made of a code, a name, a nullable data source and a nullable user
 * signature. Each setter records a change in DirtyFields only when the new value differs from the
 * stored one. The constructor builds the flag object first, and ResetDirtyFields swaps in a fresh
 * one with every flag false.
 */
using FennoVia;
using System.Diagnostics;
namespace ValdeNia.DataObjects
{
    public class DTOActivityType : LWDataTransferObject
    {
        #region Constructors and Destructors
        public DTOActivityType()
        {
            // Without this call the first setter would throw, since each setter writes to
            // DirtyFields.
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
                // Code starts at 0, so setting 0 on a new object is not flagged, while setting 7
                // is.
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
                if (myName != value)
                {
                    myName = value;
                    DirtyFields.Name = true;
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
                // short? comparison: null to 0 counts as a change, but 0 to 0 does not.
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

            public bool DataSource { get; set; }

            public bool UserSignature { get; set; }
            #endregion
        }
        #endregion

    /// <summary>
    /// Declared inside DTOActivityType, so it is a distinct type from the VVDataSource nested in
    /// DTOActivitySubject despite equal members. Copying a value between the two needs a cast, e.g.
    /// (DTOActivitySubject.VVDataSource)type.DataSource.Value.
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
