/// <summary>
/// Turns the given FontData into a FontFile4.
/// </summary>
internal interface IPresenter {
	FontFile4 Present(FontData source);
}
