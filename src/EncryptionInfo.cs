using Aspose.Rendering.Pdf;

/// <summary>
/// Contains parameters for encryption of PDF document.
/// </summary>
internal sealed class EncryptionInfo
{
    /// <summary>
    /// Plain holder: the values are stored as given, with no check on permissions or algorithm.
    /// </summary>
    PdfEncryptionAlgorithmCore encryptionAlgorithm;
    int permissions;
    /// <summary>
    /// Both passwords are kept as plain strings for as long as the object lives.
    /// </summary>
    string ownerPassword;
    string userPassword;

    /// <summary>
    /// Initializes a new instance of the <see cref="EncryptionInfo" /> class.
    /// </summary>
    /// <param name="userPassword">The user password.</param>
    /// <param name="ownerPassword">The owner password.</param>
    /// <param name="permissions">The permission flags.</param>
    /// <param name="encryptionAlgorithm">The PDF encryption algorithm.</param>
    public EncryptionInfo(string userPassword, string ownerPassword, int permissions,
        PdfEncryptionAlgorithmCore encryptionAlgorithm)
    {
        this.userPassword = userPassword;
        this.ownerPassword = ownerPassword;
        this.permissions = permissions;
        this.encryptionAlgorithm = encryptionAlgorithm;
    }

    /// <summary>
    /// Gets the user password.
    /// </summary>
    public string GetUserPassword()
    {
        return userPassword;
    }

    /// <summary>
    /// Sets the user password.
    /// </summary>
    public void SetUserPassword(string value)
    {
        userPassword = value;
    }

    /// <summary>
    /// Gets the owner password.
    /// </summary>
    public string GetOwnerPassword()
    {
        return ownerPassword;
    }

    /// <summary>
    /// Sets the owner password.
    /// </summary>
    public void SetOwnerPassword(string value)
    {
        ownerPassword = value;
    }

    /// <summary>
    /// Gets the permission flags.
    /// </summary>
    public int GetPermissions()
    {
        return permissions;
    }

    /// <summary>
    /// Sets the permission flags.
    /// </summary>
    public void SetPermissions(int value)
    {
        permissions = value;
    }

    /// <summary>
    /// Gets the PDF encryption algorithm.
    /// </summary>
    public PdfEncryptionAlgorithmCore GetAlgorithm()
    {
        return encryptionAlgorithm;
    }

    /// <summary>
    /// Sets the PDF encryption algorithm.
    /// </summary>
    public void SetAlgorithm(PdfEncryptionAlgorithmCore value)
    {
        encryptionAlgorithm = value;
    }
}
