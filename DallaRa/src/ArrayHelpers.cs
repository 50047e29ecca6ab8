using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DallaRa
{
    /// <summary>
    /// Array, element-tree and image helpers that Matrimony, ResearchFormula and the programs call
    /// (several under more than one name, each delegating to one body).
    /// </summary>
    public static class ArrayHelpers
    {
        /// <summary>Calls Action with each item and its index, in order.</summary>
        public static void ForEachWithIndex<T>(this T[] Items, Action<T, int> Action)
        {
            for (int i = 0; i < Items.Length; i++)
                Action(Items[i], i);
        }

        /// <summary>The indexes of every item equal to Value, in order (ResearchFormula's lookups).</summary>
        public static int[] FindAllIndexof<T>(this IEnumerable<T> Items, T Value)
        {
            List<int> found = new List<int>();
            int i = 0;
            foreach (T item in Items)
            {
                if (EqualityComparer<T>.Default.Equals(item, Value))
                    found.Add(i);
                i++;
            }
            return found.ToArray();
        }

        /// <summary>The indexes of every item equal to Value (FindAllIndexof under the programs' names).</summary>
        public static int[] IndexesOf<T>(IEnumerable<T> Items, T Value) { return FindAllIndexof(Items, Value); }
        public static int[] IndicesOf<T>(IEnumerable<T> Items, T Value) { return FindAllIndexof(Items, Value); }

        /// <summary>Calls Action with each item and its index (ForEachWithIndex under the programs' names).</summary>
        public static void ForEach<T>(T[] Items, Action<T, int> Action) { ForEachWithIndex(Items, Action); }
        public static void ForEachIndexed<T>(T[] Items, Action<T, int> Action) { ForEachWithIndex(Items, Action); }
        public static void EnumerateArray<T>(T[] Items, Action<T, int> Action) { ForEachWithIndex(Items, Action); }

        /// <summary>Calls Action with each item, in order.</summary>
        public static void ForEachItem<T>(IEnumerable<T> Items, Action<T> Action)
        {
            foreach (T item in Items)
                Action(item);
        }

        public static void ForEach<T>(IEnumerable<T> Items, Action<T> Action) { ForEachItem(Items, Action); }

        /// <summary>Calls Action with each item of a list or sequence and its index, in order (ChartDataBuilder passes a List).</summary>
        public static void ForEach<T>(IEnumerable<T> Items, Action<T, int> Action)
        {
            int i = 0;
            foreach (T item in Items)
                Action(item, i++);
        }

        /// <summary>Calls Action with each item, letting the screen's pending work (layout, input) run after each.</summary>
        public static void ForEachDoEvents<T>(this IEnumerable<T> Items, Action<T> Action)
        {
            foreach (T item in Items)
            {
                Action(item);
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate { }));
            }
        }

        /// <summary>True when Value equals one of Values.</summary>
        public static bool ContainsInAny<T>(T Value, params T[] Values) { return Values.Contains(Value); }

        /// <summary>True when Value lies between Low and High, both included.</summary>
        public static bool IsBetween<T, TLow, THigh>(T Value, TLow Low, THigh High) where T : IComparable
        {
            return Value.CompareTo(Convert.ChangeType(Low, typeof(T))) >= 0 && Value.CompareTo(Convert.ChangeType(High, typeof(T))) <= 0;
        }

        /// <summary>True when the key pressed is no digit (of the top row or the number pad): numeric boxes block it.</summary>
        public static bool IsNonDigitKey(System.Windows.Input.KeyEventArgs e)
        {
            System.Windows.Input.Key k = e.Key;
            return !((k >= System.Windows.Input.Key.D0 && k <= System.Windows.Input.Key.D9) || (k >= System.Windows.Input.Key.NumPad0 && k <= System.Windows.Input.Key.NumPad9));
        }

        /// <summary>True when Text is a number.</summary>
        public static bool IsNumeric(string Text)
        {
            double value;
            return double.TryParse(Text, out value);
        }

        /// <summary>The items with the first Count moved to the end: the sequence read from position Count on.</summary>
        public static IEnumerable<T> Rotate<T>(IEnumerable<T> Items, int Count)
        {
            T[] items = Items.ToArray();
            if (items.Length == 0)
                return items;
            int n = ((Count % items.Length) + items.Length) % items.Length;
            return items.Skip(n).Concat(items.Take(n));
        }

        private static DependencyObject ParentOf(DependencyObject Child)
        {
            DependencyObject parent = (Child is Visual || Child is System.Windows.Media.Media3D.Visual3D) ? VisualTreeHelper.GetParent(Child) : null;
            return parent ?? LogicalTreeHelper.GetParent(Child);
        }

        /// <summary>The nearest element of type T above Child in the element tree (visual, else logical parents), or null.</summary>
        public static T FindAncestor<T>(DependencyObject Child) where T : DependencyObject
        {
            DependencyObject parent = Child == null ? null : ParentOf(Child);
            while (parent != null && !(parent is T))
                parent = ParentOf(parent);
            return parent as T;
        }
        public static T FindParent<T>(DependencyObject Child) where T : DependencyObject { return FindAncestor<T>(Child); }

        /// <summary>The type name of Child or of its nearest ancestor of type T, or "" when there is none.</summary>
        public static string AncestorTypeName<T>(DependencyObject Child) where T : DependencyObject
        {
            T found = Child as T ?? FindAncestor<T>(Child);
            return found == null ? string.Empty : found.GetType().Name;
        }

        /// <summary>The first element of type T below Parent (depth first, visual children, else logical ones), or null.</summary>
        public static T GetVisualChild<T>(DependencyObject Parent) where T : DependencyObject
        {
            if (Parent == null)
                return null;
            IEnumerable<DependencyObject> children = (Parent is Visual || Parent is System.Windows.Media.Media3D.Visual3D) && VisualTreeHelper.GetChildrenCount(Parent) > 0
                ? Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(Parent)).Select(i => VisualTreeHelper.GetChild(Parent, i))
                : LogicalTreeHelper.GetChildren(Parent).OfType<DependencyObject>();
            foreach (DependencyObject child in children)
            {
                T found = child as T ?? GetVisualChild<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }
        public static T lFindChild<T>(DependencyObject Parent) where T : DependencyObject { return GetVisualChild<T>(Parent); }

        /// <summary>A WPF image of a bitmap (through PNG).</summary>
        public static BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap Bitmap)
        {
            MemoryStream stream = new MemoryStream();
            Bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            return StreamToBitmapImage(stream);
        }
        /// <summary>A WPF image read whole from an image stream.</summary>
        public static BitmapImage StreamToBitmapImage(Stream stream)
        {
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = stream;
            image.EndInit();
            return image;
        }
        public static ImageSource BitmapToImageSource(System.Drawing.Bitmap Bitmap) { return BitmapToBitmapImage(Bitmap); }
        public static ImageSource ToImageSource(System.Drawing.Bitmap Bitmap) { return BitmapToBitmapImage(Bitmap); }
        public static BitmapSource ConvertBack(System.Drawing.Bitmap Bitmap) { return BitmapToBitmapImage(Bitmap); }

        /// <summary>A bitmap of a WPF image (through PNG).</summary>
        public static System.Drawing.Bitmap ToBitmapFromBitmapSource(BitmapSource Source)
        {
            MemoryStream stream = new MemoryStream();
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(Source));
            encoder.Save(stream);
            stream.Position = 0;
            return new System.Drawing.Bitmap(stream);
        }
        public static System.Drawing.Bitmap ToBitmap(BitmapSource Source) { return ToBitmapFromBitmapSource(Source); }

        /// <summary>
        /// The sequence as it is. The programs wrap a Select or Skip in these before ToArray; their
        /// comments say the result is the projected (or one shorter) row itself, a fresh copy.
        /// </summary>
        public static IEnumerable<T> AsSequence<T>(IEnumerable<T> Items) { return Items; }
        public static IEnumerable<T> Process<T>(IEnumerable<T> Items) { return AsSequence(Items); }
        public static IEnumerable<T> Prepare<T>(IEnumerable<T> Items) { return AsSequence(Items); }
        public static IEnumerable<T> TakeValues<T>(IEnumerable<T> Items) { return AsSequence(Items); }
        public static IEnumerable<T> Reorder<T>(IEnumerable<T> Items) { return AsSequence(Items); }
        /// <summary>The items read from position Count on, wrapping (Rotate under FrmShow's name).</summary>
        public static IEnumerable<T> ReorderFrom<T>(IEnumerable<T> Items, int Count) { return Rotate(Items, Count); }

        /// <summary>
        /// The time boxes' key filter (e.Handled = IsBlockedTimeKey(e)): true (blocked) for a key that is no digit
        /// and no editing key (Back, Delete, Tab, Home, End), as the numeric boxes let those through
        /// before IsNonDigitKey; the arrow keys are blocked here, the handler steps the time with them.
        /// </summary>
        public static bool IsBlockedTimeKey(System.Windows.Input.KeyEventArgs e)
        {
            System.Windows.Input.Key k = e.Key;
            return IsNonDigitKey(e) && !ContainsInAny(k, System.Windows.Input.Key.Back, System.Windows.Input.Key.Delete, System.Windows.Input.Key.Tab, System.Windows.Input.Key.Home, System.Windows.Input.Key.End);
        }
    }
}
