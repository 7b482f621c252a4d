/*
 * Holds employee fields and remembers which of them were assigned a different value since the last
 * reset. Every setter compares with != against its backing field and, on a difference, stores the
 * value and sets the same-named flag in DirtyFields. The constructor builds DirtyFields through
 * ResetDirtyFields so the setters can use it at once, and later resets replace it with an
 * all-false instance.
 */
using System.Diagnostics;
using FennoVia;

namespace ValdeNia.DataObjects
{
    public class DTOEmployee : LWDataTransferObject
    {
        /// <summary>
        /// Female is 0, but Gender is nullable, so a new employee has null rather than Female, and
        /// assigning Female counts as a change.
        /// </summary>
        public enum VVGender {
            Female = 0,
            Male = 1
        }
        public DTOEmployee()
        {
            ResetDirtyFields();
        }
        public DirtyFieldsClass DirtyFields { get; private set; }

        /// <summary>
        /// EmployeeNumber is a plain int that starts at 0. Assigning 0 to a new object does not
        /// flag it, while assigning 42 does.
        /// </summary>
        public int EmployeeNumber
        {
            get
            {
                return myEmployeeNumber;
            }
            set 
            {
                if (myEmployeeNumber != value)
                {
                    myEmployeeNumber = value;
                    DirtyFields.EmployeeNumber = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myEmployeeNumber;

        /// <summary>
        /// Name parts are compared by string value, so assigning the same text again, even from a
        /// different string instance, does not mark them dirty.
        /// </summary>
        public string LastName
        {
            get
            {
                return myLastName;
            }
            set 
            {
                if (myLastName != value)
                {
                    myLastName = value;
                    DirtyFields.LastName = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLastName;

        public string FirstName
        {
            get
            {
                return myFirstName;
            }
            set 
            {
                if (myFirstName != value)
                {
                    myFirstName = value;
                    DirtyFields.FirstName = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myFirstName;

        public string MiddleName
        {
            get
            {
                return myMiddleName;
            }
            set 
            {
                if (myMiddleName != value)
                {
                    myMiddleName = value;
                    DirtyFields.MiddleName = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myMiddleName;

        /// <summary>
        /// Null to Male, Male to Female and Female to null each raise the flag; null to null does
        /// not.
        /// </summary>
        public VVGender? Gender
        {
            get
            {
                return myGender;
            }
            set 
            {
                if (myGender != value)
                {
                    myGender = value;
                    DirtyFields.Gender = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVGender? myGender;

        public string JobTitle
        {
            get
            {
                return myJobTitle;
            }
            set 
            {
                if (myJobTitle != value)
                {
                    myJobTitle = value;
                    DirtyFields.JobTitle = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myJobTitle;

        /// <summary>
        /// Department is a short?, so assigning null clears it and counts as a change only if a
        /// number was stored.
        /// </summary>
        public short? Department
        {
            get
            {
                return myDepartment;
            }
            set 
            {
                if (myDepartment != value)
                {
                    myDepartment = value;
                    DirtyFields.Department = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short? myDepartment;

        /// <summary>
        /// ExtEmployeeNo is a string kept apart from the int EmployeeNumber, and each has its own
        /// flag.
        /// </summary>
        public string ExtEmployeeNo
        {
            get
            {
                return myExtEmployeeNo;
            }
            set 
            {
                if (myExtEmployeeNo != value)
                {
                    myExtEmployeeNo = value;
                    DirtyFields.ExtEmployeeNo = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myExtEmployeeNo;

        /// <summary>
        /// Resets tracking only; the stored employee values stay as they are.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// The flags mirror the eight properties by name. Within this class they are raised only by
        /// the matching setters.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool EmployeeNumber { get; set; }
            public bool LastName { get; set; }
            public bool FirstName { get; set; }
            public bool MiddleName { get; set; }
            public bool Gender { get; set; }
            public bool JobTitle { get; set; }
            public bool Department { get; set; }
            public bool ExtEmployeeNo { get; set; }
        }
    }
}
