/*
 * Wraps one array in an object so it can be one list element; it keeps the reference, not a copy.
 */
namespace Zaltenex.ComputerVision.DataStructures
{
    public class ProtobufArray<T>
    {
        public T[] MyArray;

        public ProtobufArray()
        {
        }

        public ProtobufArray(T[] array)
        {
            MyArray = array;
        }
    }

}
