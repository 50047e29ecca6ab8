using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

/// <summary>
/// Finds the panels, windows and named elements around a control in the visual tree (a control
/// that closes itself removes itself from the Panel that holds it), and turns a GDI bitmap into an
/// image source (called from printer_master, horary_master,
/// Data_Tree, Fixedpagelayout, FrmShow).
/// </summary>
public static class PageFinder
{
	/// <summary>The nearest ancestor of type T (the visual parent, else the logical one), or null.</summary>
	public static T FindAncestor<T>(DependencyObject child) where T : DependencyObject
	{
		DependencyObject current = child == null ? null : ParentOf(child);
		while (current != null)
		{
			T found = current as T;
			if (found != null)
				return found;
			current = ParentOf(current);
		}
		return null;
	}

	public static T qfz<T>(DependencyObject child) where T : DependencyObject
	{
		return FindAncestor<T>(child);
	}

	public static T FindParent<T>(DependencyObject child) where T : DependencyObject
	{
		return FindAncestor<T>(child);
	}

	/// <summary>The type name of the nearest ancestor of type T, or "" when there is none.</summary>
	public static string FindAncestorName<T>(DependencyObject child) where T : DependencyObject
	{
		T found = FindAncestor<T>(child);
		return found == null ? string.Empty : found.GetType().Name;
	}

	/// <summary>The first descendant of type T (depth first), or null.</summary>
	public static T FindChild<T>(DependencyObject parent) where T : DependencyObject
	{
		return qfy<T>(parent, null);
	}

	/// <summary>The first descendant of type T whose Name is name (any name when name is null), or null.</summary>
	public static T qfy<T>(DependencyObject parent, string name) where T : DependencyObject
	{
		if (parent == null)
			return null;
		int count = VisualTreeHelper.GetChildrenCount(parent);
		for (int i = 0; i < count; i++)
		{
			DependencyObject child = VisualTreeHelper.GetChild(parent, i);
			T found = child as T;
			if (found != null && (name == null || (child is FrameworkElement && ((FrameworkElement)child).Name == name)))
				return found;
			found = qfy<T>(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>The bitmap as a frozen image source (through a PNG copy in memory).</summary>
	public static BitmapSource ToBitmapSource(System.Drawing.Bitmap bitmap)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
			stream.Position = 0;
			BitmapImage image = new BitmapImage();
			image.BeginInit();
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.StreamSource = stream;
			image.EndInit();
			image.Freeze();
			return image;
		}
	}

	public static ImageSource ToImageSource(System.Drawing.Bitmap bitmap) { return ToBitmapSource(bitmap); }

	/// <summary>A GDI bitmap of an image source (DallaRa's conversion).</summary>
	public static System.Drawing.Bitmap ToBitmap(BitmapSource source) { return DallaRa.ArrayHelpers.ToBitmap(source); }

	private static DependencyObject ParentOf(DependencyObject child)
	{
		DependencyObject parent = null;
		if (child is Visual || child is System.Windows.Media.Media3D.Visual3D)
			parent = VisualTreeHelper.GetParent(child);
		if (parent == null)
			parent = LogicalTreeHelper.GetParent(child);
		return parent;
	}
}
