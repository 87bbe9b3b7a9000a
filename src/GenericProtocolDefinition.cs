/*
 * Holds the settings of a generic Take3 protocol (replicate count, layout direction, well type,
 * plate and sample-type names, and a spectrum flag) and converts them to and from an unmanaged
 * blob through COMSerialize. AppendBlobFromObject writes the six fields in a fixed order, and
 * InitializeObjectFromBlob reads them back in that same order. Both methods advance the shared pos
 * offset, so they must be changed together.
 */
using System;

using MELLENIAGlobals;
using MELLENIASerialize;
using PlateLayoutModels;


namespace Take3Models
{
	public class GenericProtocolDefinition : COMSerialize
	{
        public Int16 sampleReplicates;
        public Direction direction;
        public Take3PlateWellType take3PlateWellType;
        public String take3Plate;
        public String sampleType;
        public Boolean runSpectrum;

        public GenericProtocolDefinition()
        {
            sampleReplicates = 2;
            direction = Direction.Vertical;
            take3PlateWellType = Take3PlateWellType.MicroWells;
            take3Plate = String.Empty;
            sampleType = String.Empty;
            runSpectrum = false;
        }
        public GenericProtocolDefinition(Int16 sampleReplicates, Direction direction, Take3PlateWellType take3PlateWellType, String take3Plate, String sampleType, Boolean runSpectrum)
        {
            this.sampleReplicates = sampleReplicates;
            this.direction = direction;
            this.take3PlateWellType = take3PlateWellType;
            this.take3Plate = take3Plate;
            this.sampleType = sampleType;
            this.runSpectrum = runSpectrum;
        }

        /// <summary>
        /// Each enum is widened to Int32 before saving, so it is written as a 32-bit integer.
        /// calcSizeOnly is passed to every call, so a sizing pass walks the same sequence as a
        /// writing pass and moves pos by the same amount. The method returns MELLENIA_OK on every
        /// path.
        /// </summary>
        public override Int16 AppendBlobFromObject(ref IntPtr unmanagedBuffer, Int32 size, ref Int32 pos, Boolean calcSizeOnly)
        {
			COMSerialize serialBLOB = new COMSerialize();

			serialBLOB.MELLENIASerialSave(this.sampleReplicates, ref unmanagedBuffer, size, ref pos, calcSizeOnly);
			serialBLOB.MELLENIASerialSave((Int32)this.direction, ref unmanagedBuffer, size, ref pos, calcSizeOnly);
			serialBLOB.MELLENIASerialSave((Int32)this.take3PlateWellType, ref unmanagedBuffer, size, ref pos, calcSizeOnly);
			serialBLOB.MELLENIASerialSave(this.take3Plate, ref unmanagedBuffer, size, ref pos, calcSizeOnly);
			serialBLOB.MELLENIASerialSave(this.sampleType, ref unmanagedBuffer, size, ref pos, calcSizeOnly);
            serialBLOB.MELLENIASerialSave(this.runSpectrum, ref unmanagedBuffer, size, ref pos, calcSizeOnly);

            return Consts.MELLENIA_OK;
        }

        public override Int16 InitializeObjectFromBlob(IntPtr unmanagedBuffer, Int32 size, ref Int32 pos)
        {
            COMSerialize serialBLOB = new COMSerialize();
            // One Int32 scratch value serves both enums: each is read as an integer and cast at
            // once, before the next read overwrites it.
            Int32 tmpEnum = 0;

            // Reads must stay in the exact order of AppendBlobFromObject, since each call
            // continues from the pos left by the previous one.
            serialBLOB.MELLENIASerialLoad(ref this.sampleReplicates, unmanagedBuffer, size, ref pos);
            serialBLOB.MELLENIASerialLoad(ref tmpEnum, unmanagedBuffer, size, ref pos);
                this.direction = (Direction)tmpEnum;
            serialBLOB.MELLENIASerialLoad(ref tmpEnum, unmanagedBuffer, size, ref pos);
                this.take3PlateWellType = (Take3PlateWellType)tmpEnum;
            serialBLOB.MELLENIASerialLoad(ref this.take3Plate, unmanagedBuffer, size, ref pos);
            serialBLOB.MELLENIASerialLoad(ref this.sampleType, unmanagedBuffer, size, ref pos);
            serialBLOB.MELLENIASerialLoad(ref this.runSpectrum, unmanagedBuffer, size, ref pos);

            return Consts.MELLENIA_OK;
        }
    }
}
