internal interface IPresenter {
	FontFile4 Present(ContentSource source);
}
