/// <summary>
/// A serializable content node holding a point, an index and a label; only the point can change
/// after construction. Render passes the node itself to the visitor's Enter, so the visitor decides
/// how to handle this node type.
/// </summary>
[System.Serializable]
internal sealed class LabeledPoint2 : ContentNode {
    private System.Drawing.PointF location = System.Drawing.PointF.Empty;
    private readonly int index;
    private readonly string label;
    public LabeledPoint2(System.Drawing.PointF aa, int ab, string ac) {
        this.location = aa;
        this.index = ab;
        this.label = ac;
    }
    public override void Render(ElementVisitor ad) {
        ad.Enter(this);
    }
    public System.Drawing.PointF GetLocation() {
        return this.location;
    }
    public void SetLocation(System.Drawing.PointF ae) {
        this.location = ae;
    }
    public int GetIndex() {
        return this.index;
    }
    public string GetLabel() {
        return this.label;
    }
}
