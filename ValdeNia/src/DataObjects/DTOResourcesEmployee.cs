/*
 * Pairs a resource identifier with an employee number in a transfer object. Each of its two string
 * properties sets its own flag on DirtyFields when assigned different content. The constructor
 * creates the flag object through ResetDirtyFields before either setter can run, and a later call
 * clears both flags at once.
 */
using System.Diagnostics;


namespace ValdeNia.DataObjects
{
    public class DTOResourcesEmployee : FennoVia.LWDataTransferObject
    {
        public DTOResourcesEmployee()
        {
            ResetDirtyFields();
        }
        #region DirtyFields

        public DirtyFieldsClass DirtyFields { get; private set; }

        public new class DirtyFieldsClass
        {
            public bool InternalResourceID { get; set; }
            public bool EmployeeNo { get; set; }
        }

        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myInternalResourceID;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myEmployeeNo;

        /// <summary>
        /// Null and an empty string count as different, so a change either way sets the flag.
        /// </summary>
        public string InternalResourceID
        {
            get
            {
                return this.myInternalResourceID;
            }
            set
            {
                if ((this.myInternalResourceID != value))
                {
                    this.myInternalResourceID = value;
                    DirtyFields.InternalResourceID = true;
                }
            }
        }

        public string EmployeeNo
        {
            get
            {
                return this.myEmployeeNo;
            }
            set
            {
                if ((this.myEmployeeNo != value))
                {
                    this.myEmployeeNo = value;
                    DirtyFields.EmployeeNo = true;
                }
            }
        }

        /// <summary>
        /// Both flags go back to false, and the stored strings remain.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
    }
}
