internal interface IBuilder {
	bsq Build();
}
