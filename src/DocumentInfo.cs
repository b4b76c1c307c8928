/// <summary>
/// Holds document fields as plain get and set pairs: ten strings and three dates, with no
/// validation, so null or empty values are stored exactly as given. The strings start as null and
/// the dates as DateTime.MinValue, and a getter returns that starting value until its setter is
/// called. No member reads or changes a field except its own getter and setter.
/// </summary>
internal sealed class DocumentInfo {
    public DocumentInfo() {
    }
    private string name;
    private string description;
    private string tag;
    private string code;
    private string source;
    private string target;
    private string notes;
    private string version;
    private string owner;
    private string region;
    /// <summary>
    /// All three dates start at DateTime.MinValue, not at the current time.
    /// </summary>
    private System.DateTime startDate = System.DateTime.MinValue;
    private System.DateTime endDate = System.DateTime.MinValue;
    private System.DateTime updateDate = System.DateTime.MinValue;
    public string GetName() {
        return name;
    }
    public void SetName(string a) {
        this.name = a;
    }
    public string GetDescription() {
        return description;
    }
    public void SetDescription(string a) {
        this.description = a;
    }
    public string GetCode() {
        return code;
    }
    public void SetCode(string a) {
        this.code = a;
    }
    public string GetTag() {
        return tag;
    }
    public void SetTag(string a) {
        this.tag = a;
    }
    public string GetSource() {
        return source;
    }
    public void SetSource(string a) {
        this.source = a;
    }
    public string GetTarget() {
        return target;
    }
    public void SetTarget(string a) {
        this.target = a;
    }
    public string GetNotes() {
        return notes;
    }
    public void SetNotes(string a) {
        this.notes = a;
    }
    public string GetVersion() {
        return version;
    }
    public void SetVersion(string a) {
        this.version = a;
    }
    public string GetOwner() {
        return owner;
    }
    public void SetOwner(string a) {
        this.owner = a;
    }
    public string GetRegion() {
        return region;
    }
    public void SetRegion(string a) {
        this.region = a;
    }
    public System.DateTime GetStartDate() {
        return startDate;
    }
    public void SetStartDate(System.DateTime a) {
        this.startDate = a;
    }
    public System.DateTime GetEndDate() {
        return endDate;
    }
    public void SetEndDate(System.DateTime a) {
        this.endDate = a;
    }
    public System.DateTime GetUpdateDate() {
        return updateDate;
    }
    public void SetUpdateDate(System.DateTime a) {
        this.updateDate = a;
    }
}
