/// <summary>
/// The services layout draws on while it builds steps from runs.
/// </summary>
internal interface BuildContext
{
    IRunFontResolver GetHandler();

    IRunColorResolver GetOptions();

    /// <summary>
    /// The pass that turns a run into its layout steps.
    /// </summary>
    LayoutPass GetLayoutPass();
}
