/*
 * Reads and writes a compound file made of a header in the first 512 bytes, an allocation table
 * that chains 512-byte sectors, a mini table that chains 64-byte sectors inside a mini stream, and
 * a directory of entries that form a storage tree. Loading reads the header, the table, the mini
 * table and the directory in that order, while the StorageNode tree and the mini stream are built
 * when first needed. Saving walks a StorageNode tree and appends each stream's sectors and chain
 * words as it goes. It then writes the mini stream, mini table, directory and table, and writes
 * the header last at offset 0.
 */
using System;
using System.Text;
using System.IO;

internal sealed class CompoundFile
{
	private Stream stream;

	private FontHeader header;

	private SectorTable fat;

	private WordBuffer miniFat;

	private NodeStore entries;

	private MemoryStream miniStream;

	private StorageNode root;

	public CompoundFile()
	{
		this.root = null;
	}

	public CompoundFile(StorageNode root)
	{
		this.root = root;
	}

	public CompoundFile(Guid classId) : this(new StorageNode(classId))
	{
	}

	/// <summary>
	/// The file is copied into memory and closed at once. Load rewinds the copy, which CopyTo
	/// leaves at its end. Unlike the Stream constructor, this one builds the tree right away.
	/// </summary>
	public CompoundFile(string path)
	{
		using (Stream input = File.OpenRead(path))
		{
			MemoryStream copy = new MemoryStream();
			input.CopyTo(copy);
			this.Load(copy);
			this.BuildTree();
		}
	}

	public CompoundFile(Stream input)
	{
		// The caller's stream is kept and read later by GetStream and by the tree built on demand,
		// so it has to stay open.
		this.Load(input);
	}

	public static bool IsCompoundFile(Stream input)
	{
		long position = input.Position;
		byte[] signature = new byte[4];
		int length = input.Read(signature, 0, 4);
		// Restores the caller's position so that probing consumes nothing. A read of fewer than
		// four bytes fails the check.
		input.Position = position;
		return CompoundFile.HasSignature(signature, length);
	}

	public static bool HasSignature(byte[] data, int length)
	{
		return length >= 4 && data[0] == 208 && data[1] == 207 && data[2] == 17 && data[3] == 224;
	}

	private void Load(Stream input)
	{
		this.stream = input;
		this.stream.Position = 0L;
		this.header = new FontHeader(new BinaryReader(this.stream, Encoding.Unicode));
		this.fat = new SectorTable(this.stream, this.header);
		this.fat.Read();
		this.ValidateFat();
		// Passing regular as true keeps ReadStream off the mini path, which needs the root
		// directory entry that is not read yet. The mini table starts at header.Offset and is
		// GetByteLength bytes long.
		this.miniFat = new WordBuffer((Stream) this.ReadStream(this.header.Offset, this.header.GetByteLength(), this.header.GetByteLength(), true));
		this.ReadDirectory();
	}

	private void ValidateFat()
	{
		// Rejects a table whose first ten words, or all of them if there are fewer, are zero. An
		// empty table also throws, because the loop never reaches its return.
		int count = Math.Min(10, this.fat.GetWordCount());
		for (uint index = 0u; (long) ((ulong) index) < (long) count; index++)
		{
			if (this.fat[index] != 0u)
			{
				return;
			}
		}
		throw new InvalidOperationException(StringTable.Lookup(-823230451));
	}

	public void Save(string path)
	{
		using (Stream output = File.Create(path))
		{
			this.SaveTo(output);
		}
	}

	public void SaveTo(Stream output)
	{
		this.stream = output;
		// Data starts at 512 to leave room for the header, which is written last once every start
		// sector is known.
		this.stream.Position = 512L;
		this.header = new FontHeader();
		this.fat = new SectorTable(this.stream, this.header);
		this.miniFat = new WordBuffer();
		this.miniStream = new MemoryStream();
		this.entries = new NodeStore();
		this.WriteStorage(this.root, null);
		if (this.miniStream.Length > 0L)
		{
			// Entry 0 is the root made by WriteStorage, and it records where the collected mini
			// stream lands and how long it is.
			this.entries[0u].StartSector = this.WriteStream(this.miniStream, true);
			this.entries[0u].Size = this.miniStream.Length;
			int sectorCount = 0;
			// The mini table is written into regular sectors. Its start goes into header.Offset
			// and its sector count into header.Entries.
			this.header.Offset = this.WriteStream((Stream) this.miniFat.ToStream(), true, out sectorCount);
			this.header.Entries = sectorCount;
		}
		else
		{
			this.header.Offset = SectorTable.EndOfChain;
		}
		// The directory is written as a regular stream, and its first sector is stored in the
		// header's Checksum field, which ReadDirectory follows when loading.
		this.header.Checksum = this.WriteStream((Stream) this.entries.ToPaddedStream(), true);
		// The table is written only after every chain word has been added. The header then goes to
		// offset 0, and the stream is left positioned at its end.
		this.fat.Write();
		this.stream.Position = 0L;
		this.header.Write(new BinaryWriter(this.stream, Encoding.Unicode));
		this.stream.Position = this.stream.Length;
	}

	private void WriteStorage(StorageNode storage, DirectoryEntry parent)
	{
		if (parent == null)
		{
			// A null parent marks the top call: a root entry is built from the storage's class id
			// and becomes entry 0.
			parent = new DirectoryEntry(StringTable.Lookup(-823230267), true, storage.GetClassId());
			this.entries.Add(parent);
		}
		if (storage.Count > 0)
		{
			// The first child will be the next entry added, so its index is the current count.
			parent.ChildId = (uint) this.entries.GetCount();
		}
		for (int i = 0; i < storage.Count; i++)
		{
			string name = storage.Keys[i];
			object value = storage.Values[i];
			DirectoryEntry entry;
			StorageNode child = value as StorageNode;
			if (child != null)
			{
				entry = new DirectoryEntry(name, false, child.GetClassId());
				this.entries.Add(entry);
				this.WriteStorage(child, entry);
			}
			else
			{
				Stream data = value as Stream;
				if (data == null)
				{
					throw new InvalidOperationException(StringTable.Lookup(-823230220));
				}
				entry = new DirectoryEntry(name, EntryKind.Stream, data.Length);
				this.entries.Add(entry);
				entry.StartSector = this.WriteStream(data, false);
			}
			if (i < storage.Count - 1)
			{
				// Siblings form a chain linked to the right. This runs after the recursive call,
				// so the count already includes the child's whole subtree and gives the index the
				// next sibling will take.
				entry.RightSiblingId = (uint) this.entries.GetCount();
			}
		}
	}

	private uint WriteStream(Stream data, bool forceRegular, out int sectorCount)
	{
		sectorCount = 0;
		// An empty stream takes no sectors and reports EndOfChain as its start.
		if (data.Length == 0L)
		{
			return SectorTable.EndOfChain;
		}
		// Streams the header reports as beyond its cutoff, and all forced ones, use regular
		// 512-byte sectors. Smaller streams go into 64-byte sectors in the mini stream.
		bool regular = this.header.IsBeyond(data.Length) | forceRegular;
		WordBuffer table = regular ? this.fat : this.miniFat;
		Stream target = regular ? this.stream : this.miniStream;
		int sectorSize = regular ? 512 : 64;
		uint firstSector = SectorMath.OffsetToSector(target.Position, regular);
		data.Position = 0L;
		ImageStreamHelper.CopyStream(data, target);
		ImageStreamHelper.PadToMultiple(target, sectorSize);
		sectorCount = ImageStreamHelper.CountBlocks(data.Length, sectorSize);
		// Chains are contiguous: a three-sector stream starting at sector 5 adds 6, 7 and
		// EndOfChain to the table.
		for (uint sector = 1u; (long) ((ulong) sector) < (long) sectorCount; sector++)
		{
			table.AddWord(firstSector + sector);
		}
		table.AddWord(SectorTable.EndOfChain);
		return firstSector;
	}

	private uint WriteStream(Stream data, bool forceRegular)
	{
		int sectorCount = 0;
		return this.WriteStream(data, forceRegular, out sectorCount);
	}

	private void ReadDirectory()
	{
		this.entries = new NodeStore();
		BinaryReader binaryReader = new BinaryReader(this.stream, Encoding.Unicode);
		uint sector = this.header.Checksum;
		int sectorLimit = this.fat.GetWordCount();
		int visitedSectors = 0;
		while (sector != SectorTable.EndOfChain)
		{
			// Ends a corrupt chain: a sector past the table, or more steps than the table has
			// words, throws instead of looping.
			if (sector >= (uint) sectorLimit || ++visitedSectors > sectorLimit)
			{
				throw new InvalidOperationException();
			}
			this.stream.Position = SectorMath.SectorToOffset(sector, true);
			// Each directory sector holds four entries.
			for (int index = 0; index < 4; index++)
			{
				this.entries.Add(new DirectoryEntry(binaryReader));
			}
			sector = this.fat[sector];
		}
	}

	private MemoryStream ReadStream(uint startSector, int size, int maxLength, bool regular)
	{
		// Reads no more than the smaller of size and maxLength. The buffer is sized up front so
		// reads go straight into GetBuffer, and the result stays at position 0.
		maxLength = Math.Min(size, maxLength);
		MemoryStream memoryStream = new MemoryStream(maxLength);
		memoryStream.SetLength((long) maxLength);
		// Small streams live in the mini stream. It is read once from the root entry's chain
		// through the regular table and then cached.
		bool useFat = regular || this.header.IsBeyond((long) size);
		if (!useFat)
		{
			DirectoryEntry rootEntry = this.entries[0u];
			if (rootEntry.StartSector != uint.MaxValue && this.miniStream == null)
			{
				this.miniStream = this.ReadStream(rootEntry.StartSector, (int) rootEntry.Size, (int) rootEntry.Size, true);
			}
			// With no mini table or no mini stream, the result is an empty stream.
			if (this.header.GetByteLength() == 0 || this.miniStream == null)
			{
				memoryStream.SetLength(0L);
				return memoryStream;
			}
		}
		WordBuffer table = useFat ? this.fat : this.miniFat;
		Stream source = useFat ? this.stream : this.miniStream;
		int sectorSize = useFat ? 512 : 64;
		int read = 0;
		long position = source.Position;
		uint sector;
		for (sector = startSector; sector != SectorTable.EndOfChain && sector != uint.MaxValue; sector = table[sector])
		{
			long offset = SectorMath.SectorToOffset(sector, useFat);
			// Seeks only when the next sector does not follow on from the last read.
			if (position != offset)
			{
				source.Position = (position = offset);
			}
			int remaining = maxLength - read;
			if (remaining == 0)
			{
				break;
			}
			// A 1000-byte regular stream reads 512 bytes and then 488, and it stops once remaining
			// is 0 even if the chain goes on.
			int count = Math.Min(sectorSize, remaining);
			source.Read(memoryStream.GetBuffer(), read, count);
			read += count;
			position += (long) count;
		}
		return memoryStream;
	}

	public MemoryStream GetStream(string name)
	{
		DirectoryEntry entry = this.entries.FindByName(name);
		if (entry == null)
		{
			throw new InvalidOperationException(string.Format(StringTable.Lookup(-823230324), name));
		}
		return this.ReadStream(entry.StartSector, (int) entry.Size, (int) entry.Size, false);
	}

	private void BuildTree()
	{
		this.LoadEntry(this.entries[0u], null);
	}

	private void LoadEntry(DirectoryEntry entry, StorageNode parent)
	{
		// The Visited flag keeps each entry from being loaded twice, even when links repeat or
		// loop.
		if (entry.Visited)
		{
			return;
		}
		entry.Visited = true;
		switch (entry.Kind)
		{
		case EntryKind.Storage:
		case EntryKind.Root:
		{
			StorageNode storage = new StorageNode(entry.ClassId);
			// The first root entry seen becomes the tree root. The child link leads into the new
			// storage, while the sibling links that follow stay with the current parent.
			if (entry.Kind == EntryKind.Root && this.root == null)
			{
				this.root = storage;
			}
			else
			{
				parent.Add(entry.Name, storage);
			}
			DirectoryEntry child = this.entries.GetChild(entry, entry.ChildId);
			if (child != null)
			{
				this.LoadEntry(child, storage);
			}
			break;
		}
		case EntryKind.Stream:
			// Stream entries are read fully into memory when the tree is built.
			parent.Add(entry.Name, this.ReadStream(entry.StartSector, (int) entry.Size, (int) entry.Size, false));
			break;
		// An empty entry returns here, so its sibling links are not followed.
		case EntryKind.Empty:
			return;
		default:
			throw new InvalidOperationException(StringTable.Lookup(-823230299));
		}
		DirectoryEntry left = this.entries.GetChild(entry, entry.LeftSiblingId);
		if (left != null)
		{
			this.LoadEntry(left, parent);
		}
		DirectoryEntry right = this.entries.GetChild(entry, entry.RightSiblingId);
		if (right != null)
		{
			this.LoadEntry(right, parent);
		}
	}

	public bool Contains(string name)
	{
		return this.entries.FindByName(name) != null;
	}

	public StorageNode GetRootStorage()
	{
		// A file opened from a Stream builds its tree here on the first request.
		if (this.root == null)
		{
			this.BuildTree();
		}
		return this.root;
	}

	internal SectorTable GetFat()
	{
		return this.fat;
	}
}
