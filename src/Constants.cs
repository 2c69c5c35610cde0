/// <summary>
/// Shared numeric constants.
/// </summary>
public static class Constants {

	public const int ZERO = 0;
	public const int NUMBER_ONE = 1;
	public const int NUMBER_ONE_HUNDRED = 100;
}
