/// <summary>
/// Groups an image, its codec info and its encoder parameters in a mutable struct, all null by
/// default. Because it is a value type, a setter called on a copy leaves the original unchanged.
/// </summary>
internal struct ImageSaveOptions2 {
    private System.Drawing.Image image;
    private System.Drawing.Imaging.ImageCodecInfo codec;
    private System.Drawing.Imaging.EncoderParameters encoderParameters;
    public System.Drawing.Image GetImage() {
        return this.image;
    }
    public void SetImage(System.Drawing.Image a) {
        this.image = a;
    }
    public System.Drawing.Imaging.ImageCodecInfo GetCodec() {
        return this.codec;
    }
    public void SetCodec(System.Drawing.Imaging.ImageCodecInfo a) {
        this.codec = a;
    }
    public System.Drawing.Imaging.EncoderParameters GetEncoderParameters() {
        return this.encoderParameters;
    }
    public void SetEncoderParameters(System.Drawing.Imaging.EncoderParameters a) {
        this.encoderParameters = a;
    }
}
