/*
 * A singleton giving access to resources embedded in its own assembly. GetImage builds the
 * manifest name as the type's namespace, a dot, and the file name, then decodes that stream into
 * an image. Image lazily builds a tree of image holder objects.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;

using TorveLix.Alexandria.Resource.Image;

namespace TorveLix.Alexandria.Resource {
	public class AxResources {
		/// <summary>
		/// Static initializers run in source order, so _instance has to be declared before the
		/// chevron fields that call Instance.
		/// </summary>
		static AxResources _instance = new AxResources();
		Assembly _assembly = typeof(AxResources).Assembly;
		
		R_Image _image;
		
		public Assembly Assembly {
			get { return _assembly; }
		}
		
		public static AxResources Instance {
			get { return _instance; }
		}
		
		public System.Drawing.Image GetImage(Type type, string name) {
			// For example, typeof(AxResources) and "ChevronUp.png" give the manifest name
			// "TorveLix.Alexandria.Resource.ChevronUp.png".
			Stream stream = Assembly.GetManifestResourceStream(type.Namespace + "." + name);
			return System.Drawing.Image.FromStream(stream);
		}
		
		public R_Image Image {
			get { 
				if (_image == null) _image = new R_Image();
				return _image;
			}
		}
		
		public static ResourceManager 	ResourceManager;
		
		/// <summary>
		/// These four images are decoded once, when the type is initialized.
		/// </summary>
		public static System.Drawing.Image ChevronUp = Instance.GetImage(typeof(AxResources), "ChevronUp.png");
		public static System.Drawing.Image ChevronDn = Instance.GetImage(typeof(AxResources), "ChevronDn.png");
		public static System.Drawing.Image ChevronLt = Instance.GetImage(typeof(AxResources), "ChevronLt.png");
		public static System.Drawing.Image ChevronRt = Instance.GetImage(typeof(AxResources), "ChevronRt.png");
	}
}
