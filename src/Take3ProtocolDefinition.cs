/*
 * Enumerations of Take3 well types, application types and definition types, with explicit integer
 * values.
 */
namespace Take3Models
{
	public enum Take3PlateWellType
	{
		MicroWells = 1,
		BioCells = 2,
		Cuvette = 3,
	}

	public enum Take3ApplicationType
	{
		UnknownApp = -1,
		NucleicAcidQuant = 0,
		Protein = 1,
		LabellingEfficiency = 2
	}

	public enum Take3DefinitionType
	{
		NucleicAcidSample = 0,
		ProteinSample = 1,
		Dye = 100
	}

}
