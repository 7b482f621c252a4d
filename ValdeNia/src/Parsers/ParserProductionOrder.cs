/*
 * Holds the ParserProductionOrder constructor, which calls the empty OnCreated; all column mapping
 * sits in the other partial declaration.
 */
using ValdeNia.DataObjects;
using FennoVia;

namespace ValdeNia.Parsers
{
    public partial class ParserProductionOrder : LWParser<DTOProductionOrder>
    {
        private void OnCreated()
        {
        }

        public ParserProductionOrder()
        {
            OnCreated();
        }
    }
}
