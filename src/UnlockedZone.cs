/// <summary>
/// Lists four zones plus None, which is zero and the default.
/// </summary>
public enum UnlockedZone {
	None,
	Clouds,
	Mines,
	Hell,
	Lab
};
