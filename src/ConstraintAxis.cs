/// <summary>
/// Lists the three axes X, Y and Z as the values 0, 1 and 2.
/// </summary>
[System.Serializable]
public enum ConstraintAxis {
	X = 0,
	Y,
	Z,
}
