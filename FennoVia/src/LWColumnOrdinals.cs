/*
 * Records which column ordinals of a result set a parser maps into DTO fields, one flag per
 * column; negative ordinals are ignored.
 */
namespace FennoVia
{
    public class LWColumnOrdinals
    {
        public bool[] DTOFields { get; private set; }
        public LWColumnOrdinals(int columnCount)
        {
            DTOFields = new bool[columnCount];
        }
        public void SetDTOField(int ordinal)
        {
            if (ordinal >= 0)
                DTOFields[ordinal] = true;
        }
    }
}
