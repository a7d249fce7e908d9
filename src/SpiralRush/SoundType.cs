namespace SpiralRush
{
	//音效类型, named like its clip
	public enum SoundType
	{
		Pass,
		Pass_2,
		Pass_3,
		Pass_4
	}
}
