namespace System.ArrayExtensions
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Enumerates through each item in a multidimensional array according to specified action.
        /// </summary>
        /// <param name="action">The action Array parameter contains a reference to the current array, and Int32 array contains the current position.</param>
        /// <example>
        /// Array arr = Array.CreateInstance(typeof(int), new[] { 10, 8, 3 }, new[] { 1, 31, 5 });
        /// arr.ForEach((a, i) => a.SetValue(a.Rank, i));
        /// Console.WriteLine((int)arr.GetValue(10, 31, 5));
        /// </example>
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            // An array with any dimension of length 0 returns here, because otherwise the action
            // would be called once with position all zeros.
            if (array.LongLength == 0) return;
            ArrayTraverse walker = new ArrayTraverse(array);
            // The same Position array is passed each time and changed in place by Step, so the
            // action must copy it to keep it.
            do action(array, walker.Position);
            while (walker.Step());
        }
    }

    internal class ArrayTraverse
    {
        public int[] Position;
        private int[] maxLengths;
        private int[] lowerBounds;

        public ArrayTraverse(Array array)
        {
            maxLengths = new int[array.Rank];
            lowerBounds = new int[array.Rank];
            for (int i = 0; i < array.Rank; ++i)
            {
                lowerBounds[i] = array.GetLowerBound(i);
                maxLengths[i] = array.GetUpperBound(i);
            }
            Position = (int[])lowerBounds.Clone();
        }

        /// <summary>
        /// Works like an odometer with the first dimension fastest. For a 2x3 array the order is
        /// (0,0),(1,0),(0,1),(1,1),(0,2),(1,2), and it returns false after the last position.
        /// </summary>
        public bool Step()
        {
            for (int i = 0; i < Position.Length; ++i)
            {
                if (Position[i] < maxLengths[i])
                {
                    Position[i]++;
                    for (int j = 0; j < i; j++)
                    {
                        Position[j] = lowerBounds[j];
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
