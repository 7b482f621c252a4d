/*
 * Holds a business object, either fetched from a DI API company by object type or passed in, cast
 * to T, and releases its COM reference on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace FennoVia
{

    /// <summary>
    /// Helper class for automatically releasing allocated memory 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class LWDIObject<T> : IDisposable
    {
        public T Object { get; private set; }

        public LWDIObject(SAPbobsCOM.Company c,
                          SAPbobsCOM.BoObjectTypes t) {

            Object = (T)c.GetBusinessObject(t);
        }

        public LWDIObject(Object o) {
            Object = (T)o;
        }

        public void Dispose() {
            if (Object != null && Marshal.IsComObject(Object))
                System.Runtime.InteropServices.Marshal.ReleaseComObject(Object);

            // Clearing Object means a repeated Dispose call skips the release instead of releasing
            // again.
            Object = default(T);
        }
    }
}
