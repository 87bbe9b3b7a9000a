/*
 * Saves a protocol definition and a plate layout into unmanaged buffers, loads each into a fresh
 * object and prints the loaded fields. SaveAndLoad puts every object through the same call order:
 * a measuring save, one allocation of exactly that size, the real save, a load from position zero,
 * then freeing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Basic_Microplate_Objects;
using MELLENIASerialize;
using PlateLayoutModels;
using Take3Models;

namespace Take3Models.Example
{
	/// <summary>
	/// The caller's part: measure each object, allocate its buffer, save, load into a new object,
	/// free the buffer and print what came back.
	/// </summary>
	class Program
	{
		static void SaveAndLoad(COMSerialize saved, COMSerialize loaded)
		{
			IntPtr buffer = IntPtr.Zero;
			Int32 size = 0;
			// Measuring pass: with calcSizeOnly set nothing is written, so a zero pointer and size
			// are allowed, and size ends as the byte count.
			saved.AppendBlobFromObject(ref buffer, 0, ref size, true);
			buffer = Marshal.AllocHGlobal(size);
			Int32 pos = 0;
			saved.AppendBlobFromObject(ref buffer, size, ref pos, false);
			// The save left pos at size; without this reset the load would start at the end of the
			// data instead of its beginning.
			pos = 0;
			loaded.InitializeObjectFromBlob(buffer, size, ref pos);
			Marshal.FreeHGlobal(buffer);
			Console.WriteLine("{0}: {1} bytes", saved.GetType().Name, size);
		}

		static String Positions(List<Well> wells)
		{
			return String.Join(", ", wells.Select(well => well.row + ":" + well.column));
		}

		static void Main()
		{
			GenericProtocolDefinition protocol = new GenericProtocolDefinition();
			SaveAndLoad(new GenericProtocolDefinition(3, Direction.Horizontal, Take3PlateWellType.BioCells, "Plate µ-1", "dsDNA", true), protocol);
			Console.WriteLine("  sampleReplicates {0}, direction {1}, take3PlateWellType {2}, take3Plate \"{3}\", sampleType \"{4}\", runSpectrum {5}",
				protocol.sampleReplicates, protocol.direction, protocol.take3PlateWellType, protocol.take3Plate, protocol.sampleType, protocol.runSpectrum);

			List<Well> blanks = new List<Well> { new Well { row = 0, column = 0 }, new Well { row = 0, column = 1 } };
			List<Well> samples = new List<Well> { new Well { row = 1, column = 0 }, new Well { row = 1, column = 1 }, new Well { row = 2, column = 0 } };
			Take3PlateLayout layout = new Take3PlateLayout();
			// The constructor takes the sample wells first and the blanks second, the reverse of
			// how they are printed below.
			SaveAndLoad(new Take3PlateLayout(samples, blanks), layout);
			Console.WriteLine("  blank wells {0}; sample wells {1}", Positions(layout.BlankWells), Positions(layout.SampleWells));
		}
	}
}
