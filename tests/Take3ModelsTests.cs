/*
 * Round-trip tests for the protocol definition and the plate layout, plus a boundary check on the
 * base class. RoundTrip measures, saves into an exactly sized buffer and loads, asserting that
 * both passes consumed the measured byte count, so a mismatch between a type's size, save and load
 * fails. Each test then compares the loaded values with saved ones or expected row:column strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Basic_Microplate_Objects;
using MELLENIAGlobals;
using MELLENIASerialize;
using PlateLayoutModels;
using Take3Models;
using Xunit;

namespace Take3Models.Tests
{
	public class Take3ModelsTests
	{
		/// <summary>
		/// The caller's part: measures saved, saves it into a buffer of exactly that size and loads
		/// loaded from it, checking that the measured size is what was written and read.
		/// </summary>
		static void RoundTrip(COMSerialize saved, COMSerialize loaded)
		{
			IntPtr noBuffer = IntPtr.Zero;
			Int32 size = 0;
			saved.AppendBlobFromObject(ref noBuffer, 0, ref size, true);
			// Exactly the measured size, so a save that needs more than was measured cannot fit.
			IntPtr buffer = Marshal.AllocHGlobal(size);
			try
			{
				Int32 written = 0;
				Int32 read = 0;
				Assert.Equal(Consts.MELLENIA_OK, saved.AppendBlobFromObject(ref buffer, size, ref written, false));
				Assert.Equal(Consts.MELLENIA_OK, loaded.InitializeObjectFromBlob(buffer, size, ref read));
				Assert.Equal(size, written);
				Assert.Equal(size, read);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}

		static Well NewWell(Int16 row, Int16 column)
		{
			return new Well { row = row, column = column };
		}

		static String[] Positions(List<Well> wells)
		{
			return wells.Select(well => well.row + ":" + well.column).ToArray();
		}

		[Fact]
		public void ProtocolDefinitionComesBackWithEveryField()
		{
			// The µ makes the text non-ASCII; the base String save writes "Plate µ-7" as a 4-byte
			// count plus 18 UTF-16 bytes.
			GenericProtocolDefinition saved = new GenericProtocolDefinition(5, Direction.Horizontal, Take3PlateWellType.BioCells, "Plate µ-7", "DNA", true);
			GenericProtocolDefinition loaded = new GenericProtocolDefinition();

			RoundTrip(saved, loaded);

			Assert.Equal(saved.sampleReplicates, loaded.sampleReplicates);
			Assert.Equal(saved.direction, loaded.direction);
			Assert.Equal(saved.take3PlateWellType, loaded.take3PlateWellType);
			Assert.Equal(saved.take3Plate, loaded.take3Plate);
			Assert.Equal(saved.sampleType, loaded.sampleType);
			Assert.Equal(saved.runSpectrum, loaded.runSpectrum);
		}

		[Fact]
		public void PlateLayoutKeepsCopiesOfItsWellsInOrder()
		{
			List<Well> blanks = new List<Well> { NewWell(1, 2), NewWell(3, 4) };
			List<Well> samples = new List<Well> { NewWell(5, 6), NewWell(7, 8), NewWell(9, 10) };
			Take3PlateLayout saved = new Take3PlateLayout(samples, blanks);
			// Changed after construction: the expected strings below use the original values, so
			// the layout must keep its own copies.
			blanks[0].row = 99;
			samples[2].column = 99;
			Take3PlateLayout loaded = new Take3PlateLayout();

			RoundTrip(saved, loaded);

			Assert.Equal(new[] { "1:2", "3:4" }, Positions(loaded.BlankWells));
			Assert.Equal(new[] { "5:6", "7:8", "9:10" }, Positions(loaded.SampleWells));
		}

		[Fact]
		public void PlateLayoutThatHoldsWellsKeepsThemBeforeTheLoadedOnes()
		{
			Take3PlateLayout saved = new Take3PlateLayout(new List<Well> { NewWell(2, 2) }, new List<Well> { NewWell(3, 3) });
			Take3PlateLayout loaded = new Take3PlateLayout(new List<Well> { NewWell(5, 5) }, new List<Well> { NewWell(6, 6) });

			RoundTrip(saved, loaded);

			// Loaded wells are expected after the ones the layout already held, for blanks and
			// samples alike.
			Assert.Equal(new[] { "6:6", "3:3" }, Positions(loaded.BlankWells));
			Assert.Equal(new[] { "5:5", "2:2" }, Positions(loaded.SampleWells));
		}

		[Fact]
		public void ValueThatDoesNotFitIsNeitherWrittenNorRead()
		{
			COMSerialize serialBLOB = new COMSerialize();
			// Eight real bytes, but size 4 is passed below, so a write past the stated size would
			// still land in owned memory and show up as a changed byte.
			IntPtr buffer = Marshal.AllocHGlobal(8);
			try
			{
				for (Int32 i = 0; i < 8; i++)
					Marshal.WriteByte(buffer, i, 0xAA);
				Int32 pos = 2;
				Int32 value = 7;

				// pos 2 plus 4 bytes ends at 6, past size 4, so the save is refused; the load
				// fails for the same reason.
				Assert.NotEqual(Consts.MELLENIA_OK, serialBLOB.MELLENIASerialSave(value, ref buffer, 4, ref pos, false));
				Assert.NotEqual(Consts.MELLENIA_OK, serialBLOB.MELLENIASerialLoad(ref value, buffer, 4, ref pos));

				Assert.Equal(2, pos);
				Assert.Equal(7, value);
				for (Int32 i = 0; i < 8; i++)
					Assert.Equal(0xAA, Marshal.ReadByte(buffer, i));
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}
	}
}
