/*
 * Declares an empty class that has only a parameterless constructor and no other members.
 */
namespace FennoVia.DataObjects
{
    public class LWConst
    {
        public LWConst()
        {
        }
    }
}
