using arm = System.Drawing.Imaging.ImageCodecInfo;

/// <summary>
/// Holds the image, codec and encoder parameters for one save. As a struct it is copied on
/// assignment, so setters on a copy leave the original unchanged.
/// </summary>
internal struct ImageSaveOptions2 {
    private System.Drawing.Image image;
    private arm codec;
    private System.Drawing.Imaging.EncoderParameters encoderParameters;
    public System.Drawing.Image GetImage() {
        return this.image;
    }
    public void SetImage(System.Drawing.Image a) {
        this.image = a;
    }
    public arm GetCodec() {
        return this.codec;
    }
    public void SetCodec(arm a) {
        this.codec = a;
    }
    public System.Drawing.Imaging.EncoderParameters GetEncoderParameters() {
        return this.encoderParameters;
    }
    public void SetEncoderParameters(System.Drawing.Imaging.EncoderParameters a) {
        this.encoderParameters = a;
    }
}
