/*
 * Holds two lists of wells for a Take3 plate, blanks and samples, and serializes them into an
 * unmanaged blob. Each list is written as an Int32 count followed by each well's own blob, blanks
 * first and samples second. Loading reads the counts and wells back in that order and builds each
 * Well from the blob.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELLENIAGlobals;
using Basic_Microplate_Objects;
using PlateLayoutModels;
using MELLENIASerialize;

namespace Take3Models
{
	public class Take3PlateLayout : COMSerialize
	{
        /// <summary>
        /// Either argument may be null, which gives an empty list. Otherwise each well is passed by
        /// ref to a Well constructor, and the result is added to a list owned by this object.
        /// </summary>
        public Take3PlateLayout(List<Well> sampleWells = null, List<Well> blankWells = null)
        {
            this.sampleWells = new List<Well>();
            if (sampleWells != null)
            {
                foreach (Well thisWell in sampleWells)
                {
                    Well tmpWell = thisWell;
                    this.sampleWells.Add(new Well(ref tmpWell));
                }
            }

            this.blankWells = new List<Well>();
            if (blankWells != null)
            {
                foreach (Well thisWell in blankWells)
                {
                    Well tmpWell = thisWell;
                    this.blankWells.Add(new Well(ref tmpWell));
                }
            }
        }
        List<Well> sampleWells;
        List<Well> blankWells;
        public List<Well> SampleWells { get => sampleWells; set => sampleWells = value; }
        public List<Well> BlankWells { get => blankWells; set => blankWells = value; }

        /// <summary>
        /// Both lists must be non-null, since Count is read on each. For example, two blanks and
        /// three samples give Int32 2, two well blobs, Int32 3, then three well blobs.
        /// </summary>
        public override Int16 AppendBlobFromObject(ref IntPtr unmanagedBuffer, Int32 size, ref Int32 pos, Boolean calcSizeOnly)
        {
            COMSerialize serialBLOB = new COMSerialize();

            serialBLOB.MELLENIASerialSave(this.blankWells.Count, ref unmanagedBuffer, size, ref pos, calcSizeOnly);
            foreach (Well thisWell in this.blankWells)
                thisWell.AppendBlobFromObject(ref unmanagedBuffer, size, ref pos, calcSizeOnly);

            serialBLOB.MELLENIASerialSave(this.sampleWells.Count, ref unmanagedBuffer, size, ref pos, calcSizeOnly);
            foreach (Well thisWell in this.sampleWells)
                thisWell.AppendBlobFromObject(ref unmanagedBuffer, size, ref pos, calcSizeOnly);
			
            return Consts.MELLENIA_OK;
        }

        public override Int16 InitializeObjectFromBlob(IntPtr unmanagedBuffer, Int32 size, ref Int32 pos)
        {
            COMSerialize serialBLOB = new COMSerialize();
            Int32 tmpCount = 0;

            // Wells are appended to the current lists, which are not cleared first, so loading
            // into a layout that already holds wells keeps them ahead of the loaded ones.
            serialBLOB.MELLENIASerialLoad(ref tmpCount, unmanagedBuffer, size, ref pos);
            for (int i = 0; i < tmpCount; i++)
            {
                this.blankWells.Add(new Well());
                this.blankWells.Last().InitializeObjectFromBlob(unmanagedBuffer, size, ref pos);
            }
            serialBLOB.MELLENIASerialLoad(ref tmpCount, unmanagedBuffer, size, ref pos);
            for (int i = 0; i < tmpCount; i++)
            {
                this.sampleWells.Add(new Well());
                this.sampleWells.Last().InitializeObjectFromBlob(unmanagedBuffer, size, ref pos);
            }
            return Consts.MELLENIA_OK;
        }
    }
}
