using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using DFileInfo = QuavaNex.VisualStudio.Common.Foundation.FileInfo;

namespace QuavaNex.VisualStudio.IDE.Business.Shell.Model
{
	/// <summary>
	/// A folder inside a framework whose name has an extension, such as "Foo.m". LinkWith.txt in
	/// it names, one a line, the modules it declares it links with.
	/// </summary>
	public class ModuleBase
	{
		private readonly Framework _framework;
		private readonly string _name;

		public Framework Framework
		{
			get { return _framework; }
		}

		public string Name
		{
			get { return _name; }
		}

		public string NameWithoutExtension
		{
			get { return System.IO.Path.GetFileNameWithoutExtension(_name); }
		}

		private string Path
		{
			get { return System.IO.Path.Combine(_framework.Path, _name); }
		}

		public ModuleBase(Framework framework, string name)
		{
			_framework = framework;
			_name = name;
		}

		public IEnumerable<string> GetDeclarations(string architecture)
		{
			var fileName = System.IO.Path.Combine(Path, "LinkWith.txt");

			if (!File.Exists(fileName))
			{
				return Enumerable.Empty<string>();
			}

			return File.ReadAllLines(fileName).Select(line => line.Trim()).Where(line => line.Length > 0).ToList();
		}

		/// <summary>
		/// For each declaration, the first module of that name in the frameworks of the
		/// prerequisite folders, in their order; a declaration with no module is left out.
		/// </summary>
		public IEnumerable<ModuleBase> GetLinkedModules(string architecture)
		{
			var workspace = _framework.Workspace;

			var modules = workspace.GetPrerequisites(architecture)
				.SelectMany(folder => Directory.GetDirectories(folder).OrderBy(path => path, StringComparer.OrdinalIgnoreCase))
				.Select(path => new Framework(workspace, path))
				.SelectMany(framework => Directory.GetDirectories(framework.Path)
					.Select(path => new ModuleBase(framework, System.IO.Path.GetFileName(path))))
				.Where(module => System.IO.Path.HasExtension(module.Name))
				.ToList();

			return GetDeclarations(architecture)
				.Select(declaration => modules.FirstOrDefault(module => String.Equals(module.NameWithoutExtension, declaration, StringComparison.OrdinalIgnoreCase)))
				.Where(module => module != null)
				.ToList();
		}

		public DFileInfo GetBuildOutput(string architecture)
		{
			return new DFileInfo(System.IO.Path.Combine(_framework.Workspace.Path, architecture, "code", "bin", NameWithoutExtension + ".dll"));
		}

		/// <summary>
		/// The libraries that the build output imports, read from its import table; a missing
		/// build output throws.
		/// </summary>
		public IEnumerable<string> GetDependencies(string architecture)
		{
			return ReadImportedLibraries(GetBuildOutput(architecture).FullName);
		}

		private static List<string> ReadImportedLibraries(string fileName)
		{
			var names = new List<string>();

			using (var reader = new BinaryReader(File.OpenRead(fileName)))
			{
				var stream = reader.BaseStream;

				// The DOS header points at the PE signature, which the COFF header follows.
				stream.Position = 0x3C;
				stream.Position = reader.ReadInt32();

				if (reader.ReadUInt32() != 0x00004550)
				{
					throw new BadImageFormatException("Not a portable executable.", fileName);
				}

				stream.Position += 2;
				int sectionCount = reader.ReadUInt16();
				stream.Position += 12;
				int optionalHeaderSize = reader.ReadUInt16();
				stream.Position += 2;

				// The import table is the second data directory, whose place depends on PE32 or
				// PE32+.
				long optionalHeader = stream.Position;
				bool isPe32Plus = reader.ReadUInt16() == 0x20B;
				stream.Position = optionalHeader + (isPe32Plus ? 112 : 96) + 8;
				uint importTable = reader.ReadUInt32();

				// Each section: virtual size, virtual address, raw size and raw pointer.
				var sections = new List<uint[]>();

				for (int i = 0; i < sectionCount; i++)
				{
					stream.Position = optionalHeader + optionalHeaderSize + i * 40 + 8;
					sections.Add(new[] { reader.ReadUInt32(), reader.ReadUInt32(), reader.ReadUInt32(), reader.ReadUInt32() });
				}

				Func<uint, long> toOffset = address =>
				{
					var section = sections.First(s => address >= s[1] && address < s[1] + Math.Max(s[0], s[2]));

					return address - section[1] + section[3];
				};

				if (importTable == 0)
				{
					return names;
				}

				// Import descriptors are 20 bytes each, the name at 12; an empty one ends the table.
				for (long descriptor = toOffset(importTable); ; descriptor += 20)
				{
					stream.Position = descriptor + 12;
					uint name = reader.ReadUInt32();

					if (name == 0)
					{
						break;
					}

					stream.Position = toOffset(name);
					var builder = new StringBuilder();

					for (int c = reader.ReadByte(); c != 0; c = reader.ReadByte())
					{
						builder.Append((char)c);
					}

					names.Add(builder.ToString());
				}
			}

			return names;
		}
	}
}
