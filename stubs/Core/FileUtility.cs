// Stand-in for the file utilities of the Core framework that NCvs is built on.
using System.IO;

namespace Core.Util
{
	public enum DriveType
	{
		Unknown,
		Fixed,
		Removable,
		Floppy,
		Network,
		CdRom,
	}

	public class FileUtility
	{
		/// <summary>
		/// Answers from the drive itself; a floppy drive is reported as Removable.
		/// </summary>
		public static DriveType GetDriveType(string drive)
		{
			switch (new DriveInfo(drive).DriveType) {
				case System.IO.DriveType.Fixed:
					return DriveType.Fixed;
				case System.IO.DriveType.Removable:
					return DriveType.Removable;
				case System.IO.DriveType.Network:
					return DriveType.Network;
				case System.IO.DriveType.CDRom:
					return DriveType.CdRom;
				default:
					return DriveType.Unknown;
			}
		}
	}
}
