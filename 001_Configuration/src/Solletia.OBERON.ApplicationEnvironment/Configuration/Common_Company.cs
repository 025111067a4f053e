/*
 * Holds a company's name, address, identification numbers, contact details, branch name and
 * minimum markup percent, all as plain get/set properties with no validation. Name and BranchName
 * start as empty strings. The identification numbers, web page, email and phone start null. The
 * address starts as a new Address instance, and MarkupPercentMin starts at 0.
 */
using Solletia.OBERON.Basic.Common;

namespace Solletia.OBERON.ApplicationEnvironment.Common;

public class Company
{
    /// <summary>
    ///   Section Name
    /// </summary>
    private const string SECTION_NAME = @"Company";

    //new initialisation
    public Company()
    {
        // Replaces the Address already created by the field initializer, so a new Company always
        // starts with a fresh, separate Address. The setter still accepts null later.
        prp_Address = new Solletia.OBERON.Basic.Common.Info.Address();
    }

    //string
    private string prp_Name = string.Empty;

    //Common.Info.Address
    private Solletia.OBERON.Basic.Common.Info.Address prp_Address = new();

    /// <summary>
    /// Unlike Name and BranchName, these string fields have no initializer and read null until set.
    /// </summary>
    private string prp_IdentificationNumber;

    private string prp_IdentificationNumber_TAX;

    private string prp_IdentificationNumber_VAT;

    private string prp_WebPage;

    private string prp_Email;

    private string prp_Phone;

    private string prp_BranchName = string.Empty;

    /// <summary>
    /// The setter takes any decimal, negative values included, without checks.
    /// </summary>
    private decimal prp_MarkupPercentMin;

    public string Name
    {
        get => prp_Name;
        set => prp_Name = value;
    }

    public Solletia.OBERON.Basic.Common.Info.Address Address
    {
        get => prp_Address;
        set => prp_Address = value;
    }

    public string IdentificationNumber
    {
        get => prp_IdentificationNumber;
        set => prp_IdentificationNumber = value;
    }

    public string IdentificationNumber_TAX
    {
        get => prp_IdentificationNumber_TAX;
        set => prp_IdentificationNumber_TAX = value;
    }

    public string IdentificationNumber_VAT
    {
        get => prp_IdentificationNumber_VAT;
        set => prp_IdentificationNumber_VAT = value;
    }

    public string WebPage
    {
        get => prp_WebPage;
        set => prp_WebPage = value;
    }

    public string Email
    {
        get => prp_Email;
        set => prp_Email = value;
    }

    public string Phone
    {
        get => prp_Phone;
        set => prp_Phone = value;
    }

    public decimal MarkupPercentMin
    {
        get => prp_MarkupPercentMin;
        set => prp_MarkupPercentMin = value;
    }

    public string BranchName
    {
        get => prp_BranchName;
        set => prp_BranchName = value;
    }

}
