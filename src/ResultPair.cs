/// <summary>
/// Pairs a LayerItem with an AffineMatrix; both are set at construction and only read back
/// afterwards.
/// </summary>
internal sealed class ResultPair {
    public ResultPair(LayerItem a, AffineMatrix b) {
        left = a;
        right = b;
    }
    private LayerItem left;
    private AffineMatrix right;
    public LayerItem GetLeft() {
        return left;
    }
    public AffineMatrix GetRight() {
        return right;
    }
}
