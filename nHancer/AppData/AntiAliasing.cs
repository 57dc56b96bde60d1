using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;

namespace nHancer.AppData
{
	/// <summary>
	/// One NVIDIA anti-aliasing mode, and the static table of all of them.
	///
	/// The modes fall into six categories (Type), the AA radio buttons of the main window and the tray menu:
	///   0 application-controlled, 1 off, 2 multisampling (incl. coverage sampling), 3 supersampling,
	///   4 combined multi/supersampling (xS modes), 5 SLI / Quad-SLI AA.
	/// A category with one mode shows the mode's Label; a category with several shows CategoryName, and its modes
	/// are chosen by SubIndex (0..AASubIndexNum-1).
	///
	/// HexCode is the mode part of the AA value (D3DOGL_70835937 / aa_default), i.e. only bits of the mask
	/// 0xC00000FF: the low byte is the driver's AA method (numbering of NVIDIA's AA_MODE_METHOD), bit 0x40000000
	/// marks SLI AA and bit 0x80000000 Quad-SLI AA. The gamma (0x00020000), transparency (0x03440000) and selector
	/// (0x30000000) bits belong to AAMode. "Application-controlled" and "off" both have method 0; they differ by
	/// the selector (off = override, 0x10000000).
	///
	/// Texts: Label/Name = Texts "AAName_" + id, Description = "AADescr_" + id, CategoryName = "AAName_" + category id;
	/// the help text is Help "AA_" + ResourceID (CategoryResourceID for the category). The texts are read when the
	/// table is made (InitAAModes) and again by Reinitialize() after a change of the UI language.
	/// </summary>
	public class AntiAliasing
	{
		/// <summary>Most modes in one category (dimension of the mode arrays of the UI).</summary>
		public const int AASubIndexNum = 12;

		private const int AATypeNum = 6;

		private const int TypeAppControlled = 0;
		private const int TypeOff = 1;
		private const int TypeMultisampling = 2;
		private const int TypeSupersampling = 3;
		private const int TypeCombined = 4;
		private const int TypeSLI = 5;

		private const uint ModeMask = 0xC00000FF;
		private const uint SelectorMask = 0x30000000;
		private const uint SelectorOverride = 0x10000000;

		#region Instance

		private readonly string id;
		private readonly int type;
		private readonly int subIndex;
		private readonly uint hexCode;
		private readonly string resourceID;
		private string label;
		private string name;
		private string description;
		private string shortDescription;

		private AntiAliasing(string id, int type, int subIndex, uint hexCode, string resourceID)
		{
			this.id = id;
			this.type = type;
			this.subIndex = subIndex;
			this.hexCode = hexCode;
			this.resourceID = resourceID;
			// Texts are read here, so every table entry needs the Texts resources. text() falls
			// back to the id if a resource is missing.
			loadTexts();
		}

		public uint HexCode
		{
			get { return hexCode; }
		}

		public int Type
		{
			get { return type; }
		}

		public int SubIndex
		{
			get { return subIndex; }
		}

		public string ResourceID
		{
			get { return resourceID; }
		}

		public string CategoryResourceID
		{
			get { return categoryIDs[type]; }
		}

		public string Label
		{
			get { return label; }
		}

		public string Name
		{
			get { return name; }
		}

		public string CategoryName
		{
			get { return text("AAName_" + categoryIDs[type], categoryIDs[type]); }
		}

		public string Description
		{
			get { return description; }
		}

		public string ShortDescription
		{
			get { return shortDescription; }
		}

		public AntiAliasing getAABySubIndex(int sub)
		{
			return getAABySubIndex(type, sub);
		}

		private void loadTexts()
		{
			// The label of an unknown mode is generic; the name and descriptions carry its code.
			if (id == UnknownID)
			{
				string code = Setting.uintToXMLString(hexCode);
				label = text("AAName_Unknown", "Unknown");
				name = label + " (" + code + ")";
				description = format(text("AADescr_Unknown", "Unknown mode {0}"), code);
				shortDescription = name;
				return;
			}
			label = text("AAName_" + id, id);
			name = label;
			description = text("AADescr_" + id, label);
			if (id == "AppControlled")
				shortDescription = text("AAShortDescr_AppControlled", label);
			else
				shortDescription = label;
		}

		#endregion

		#region Table

		private const string UnknownID = "Unknown";

		// Help/Texts ids of the six categories
		private static readonly string[] categoryIDs = { "AppControlled", "None", "MS", "SS", "Combined", "SLI" };

		private static readonly object tableLock = new object();
		private static List<AntiAliasing> modes;
		private static List<AntiAliasing>[] modesByType;
		private static AntiAliasing aaDefault;
		private static AntiAliasing aaOff;

		public static void InitAAModes()
		{
			lock (tableLock)
			{
				// Built in locals and published at the end, so an exception leaves the previous
				// table in place.
				List<AntiAliasing> list = new List<AntiAliasing>();
				List<AntiAliasing>[] byType = new List<AntiAliasing>[AATypeNum];
				for (int t = 0; t < AATypeNum; t++)
					byType[t] = new List<AntiAliasing>();

				// id, category, mode bits, help id (without "AA_")
				add(list, byType, "AppControlled", TypeAppControlled, 0x00000000, "AppControlled");
				add(list, byType, "None", TypeOff, 0x00000000, "None");

				add(list, byType, "MS2X", TypeMultisampling, 0x0000000E, "MS2X");
				add(list, byType, "MS2XQ", TypeMultisampling, 0x0000000F, "MS2XQ");
				add(list, byType, "MS4X", TypeMultisampling, 0x00000010, "MS4X");
				add(list, byType, "MS4X9tap", TypeMultisampling, 0x00000012, "MS4X9tap");
				add(list, byType, "MS4XG", TypeMultisampling, 0x0000001B, "MS4XG");
				add(list, byType, "MS8X", TypeMultisampling, 0x00000026, "MS8X");
				add(list, byType, "MS8XQ", TypeMultisampling, 0x00000025, "MS8XQ");
				add(list, byType, "MS16X", TypeMultisampling, 0x00000027, "MS16X");
				add(list, byType, "MS16XQ", TypeMultisampling, 0x00000028, "MS16XQ");
				add(list, byType, "MS32X", TypeMultisampling, 0x0000001D, "MS32X");
				add(list, byType, "MS32XQ", TypeMultisampling, 0x0000001C, "MS32X");

				add(list, byType, "SS2X1", TypeSupersampling, 0x00000001, "SS2X1");
				add(list, byType, "SS1X2", TypeSupersampling, 0x00000002, "SS1X2");
				add(list, byType, "SS2X2", TypeSupersampling, 0x00000006, "SS2X2");
				add(list, byType, "SS3X3", TypeSupersampling, 0x0000000B, "SS3X3");
				add(list, byType, "SS4X4", TypeSupersampling, 0x0000000D, "SS4X4");

				add(list, byType, "4XS", TypeCombined, 0x00000013, "4XS");
				add(list, byType, "8XS", TypeCombined, 0x00000018, "8XS");
				add(list, byType, "8XS2", TypeCombined, 0x00000019, "8XS2");
				add(list, byType, "12XS", TypeCombined, 0x00000017, "12XS");
				add(list, byType, "16XS", TypeCombined, 0x0000001A, "16XS");
				add(list, byType, "32XS", TypeCombined, 0x00000029, "32XS");

				add(list, byType, "SLI", TypeSLI, 0x40000000, "SLI");
				add(list, byType, "SLI8X", TypeSLI, 0x40000010, "SLI");
				add(list, byType, "SLI16X", TypeSLI, 0x40000026, "SLI");
				add(list, byType, "SLI16XQ", TypeSLI, 0x40000025, "SLI");
				add(list, byType, "SLI32X", TypeSLI, 0x40000027, "SLI");
				add(list, byType, "SLI32XQ", TypeSLI, 0x40000028, "SLI");
				add(list, byType, "SLI64X", TypeSLI, 0x4000001D, "SLI");
				add(list, byType, "SLI64XQ", TypeSLI, 0x4000001C, "SLI");
				add(list, byType, "QSLI", TypeSLI, 0x80000000, "QSLI");
				add(list, byType, "QSLI8X", TypeSLI, 0x8000000E, "QSLI");
				add(list, byType, "QSLI16X", TypeSLI, 0x80000010, "QSLI");
				add(list, byType, "QSLI32X", TypeSLI, 0x80000025, "QSLI");

				modes = list;
				modesByType = byType;
				// The default and off modes are the only entries of categories 0 and 1.
				aaDefault = byType[TypeAppControlled][0];
				aaOff = byType[TypeOff][0];
			}
		}

		private static void add(List<AntiAliasing> list, List<AntiAliasing>[] byType, string id, int type, uint hexCode, string helpID)
		{
			// SubIndex is the position within the category. The code is cut to the mode bits.
			AntiAliasing aa = new AntiAliasing(id, type, byType[type].Count, hexCode & ModeMask, helpID);
			byType[type].Add(aa);
			list.Add(aa);
		}

		/// <summary>Reads the texts again (after a change of the UI language).</summary>
		public static void Reinitialize()
		{
			lock (tableLock)
			{
				if (modes == null)
				{
					InitAAModes();
					return;
				}
				// Texts are reloaded in place, so entries already held by settings show the new
				// language. Unknown modes made by getAAByCode are not in this list and keep their
				// old texts.
				foreach (AntiAliasing aa in modes)
					aa.loadTexts();
			}
		}

		private static void ensureInit()
		{
			if (modes == null)
			{
				lock (tableLock)
				{
					// Checked again under the lock, so only one thread builds the table.
					if (modes == null)
						InitAAModes();
				}
			}
		}

		#endregion

		#region Lookups

		public static AntiAliasing getAADefault()
		{
			ensureInit();
			return aaDefault;
		}

		/// <summary>
		/// The mode of an AA value (only its mode bits count; method 0 is "off" with the override selector, else
		/// application-controlled). A code not in the table gives an "unknown" mode that keeps the code.
		/// </summary>
		public static AntiAliasing getAAByCode(uint code)
		{
			ensureInit();
			uint mode = code & ModeMask;
			// Method 0 is off only when the selector is exactly Override. For example, 0x10000000
			// is off, while 0x00020000 or the Enhance selector is application-controlled.
			if (mode == 0)
				return ((code & SelectorMask) == SelectorOverride) ? aaOff : aaDefault;
			foreach (AntiAliasing aa in modes)
			{
				// Types 0 and 1 are skipped because both have method 0 and are handled above. The
				// first match wins.
				if (aa.type > TypeOff && aa.hexCode == mode)
					return aa;
			}
			// An unknown code becomes a new entry, typed SLI if an SLI bit is set and
			// multisampling otherwise, with SubIndex -1. Each call makes a fresh object.
			int type = ((mode & 0xC0000000) != 0) ? TypeSLI : TypeMultisampling;
			return new AntiAliasing(UnknownID, type, -1, mode, categoryIDs[type]);
		}

		public static ArrayList getModesForType(int type)
		{
			ensureInit();
			if (type < 0 || type >= AATypeNum)
				return new ArrayList();
			// A copy is returned, so callers cannot change the table.
			return new ArrayList(modesByType[type]);
		}

		public static AntiAliasing getAABySubIndex(int category, int sub)
		{
			ensureInit();
			if (category < 0 || category >= AATypeNum)
				return null;
			List<AntiAliasing> list = modesByType[category];
			if (sub < 0 || sub >= list.Count)
				return null;
			return list[sub];
		}

		#endregion

		#region Texts

		private static string text(string key, string fallback)
		{
			try
			{
				// A missing resource or a null string both give the fallback.
				return Texts.ResourceManager.GetString(key, Texts.Culture) ?? fallback;
			}
			catch (MissingManifestResourceException)
			{
				return fallback;
			}
		}

		private static string format(string fmt, string arg)
		{
			try
			{
				return string.Format(fmt, arg);
			}
			catch (FormatException)
			{
				// A malformed format string from the resources is shown unformatted instead of
				// throwing.
				return fmt;
			}
		}

		#endregion
	}
}
