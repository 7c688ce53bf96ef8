/// <summary>
/// Guide states run 0 to 3: Preview, Guiding, Over, then NoBegin last.
/// </summary>
public enum EGuideState
{
	Preview,
	Guiding,
	Over,
	NoBegin
}
