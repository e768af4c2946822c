namespace Minenor.LibUseful
{
    // keeps the last 'size' items pushed; the oldest is dropped when full
    public class CircularArray<T>
    {
        private T[] items;
        private int next = 0;
        private int count = 0;

        public CircularArray(int size)
        {
            items = new T[size];
        }

        public void Push(T item)
        {
            items[next] = item;
            next = (next + 1) % items.Length;
            if (count < items.Length)
                count++;
        }

        // the items, oldest first
        public T[] GetArrayCopy()
        {
            T[] copy = new T[count];
            for (int i = 0; i < count; i++)
            {
                copy[i] = items[(next - count + i + items.Length) % items.Length];
            }
            return copy;
        }
    }
}
