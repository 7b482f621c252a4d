/*
 * Immutable pairing of a value with a description, both set once by the constructor.
 */
namespace FennoVia
{
    public class LWValidValue
    {
        public object Value { get; private set; }
        public string Description { get; private set; }

        public LWValidValue(object value, string description)
        {
            Value = value;
            Description = description;
        }
    }
}
