/*
 * Holds a user's numeric ID, names, GUID string and branch, plus a privileges object built in the
 * constructor. If that construction throws, the message goes to the console and Privileges stays
 * null until assigned. The other properties start null or 0.
 */
using System;
using Solletia.OBERON.ApplicationEnvironment.UserInfoPrivileges;

namespace Solletia.OBERON.ApplicationEnvironment;

public class UserInfo
{
    public UserInfo()
    {
        try
        {
            prp_Privileges = new Privileges_Main();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    public long IDNum { get; set; }

    public string UserName { get; set; }

    public string ShortName { get; set; }

    public string DocumentName { get; set; }

    public string GUID { get; set; }
    public string Branch { get; set; }

    public Privileges_Main Privileges
    {
        get => prp_Privileges;
        set => prp_Privileges = value;
    }

    private Privileges_Main prp_Privileges;
}
