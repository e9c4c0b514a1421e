using System.Collections.Generic;

/// <summary>
/// A mail of the hero's post box, as the post popup shows it.
/// </summary>
public class PostMail
{

	public PostMail(int nId, string sMailId, bool bOpened, bool bReceived, int nTitleType, string sTitle, string[] titleTextArgs, string sSenderName,
		int nContentType, string sContent, string[] contentTextArgs, float fRemainTime, int nOwnDia, long lnOwnGold, int nMagicPowder, List<MailAttach> mailAttachments)
	{
		this.nId = nId;
		this.sMailId = sMailId;
		this.bOpened = bOpened;
		this.bReceived = bReceived;
		this.sTitle = FormatText(nTitleType, sTitle, titleTextArgs);
		this.sSenderName = sSenderName;
		this.sContent = FormatText(nContentType, sContent, contentTextArgs);
		this.nRemainTime = fRemainTime;
		this.nOwnDia = nOwnDia;
		this.nOwnGold = lnOwnGold;
		this.nMagicPowder = nMagicPowder;
		this.lMailAttachments = mailAttachments;
	}

	/// <summary>
	/// The row number in the post box list.
	/// </summary>
	public int nId { get; private set; }
	public string sMailId { get; private set; }
	public bool bOpened { get; set; }
	public bool bReceived { get; set; }
	public bool bSelected { get; set; }
	public string sTitle { get; private set; }
	public string sSenderName { get; private set; }
	public string sContent { get; private set; }
	public float nRemainTime { get; private set; }
	public int nOwnDia { get; private set; }
	public long nOwnGold { get; private set; }
	public int nMagicPowder { get; private set; }
	public List<MailAttach> lMailAttachments { get; private set; }

	/// <summary>
	/// A text of type 0 is shown as sent; the other types name a client text, filled with the args.
	/// </summary>
	private static string FormatText(int nType, string sText, string[] args)
	{
		if (nType == 0 || string.IsNullOrEmpty(sText))
			return sText;

		return string.Format(Config.instance.Dic[sText], args ?? new string[0]);
	}

	public void SetMailId(int nId)
	{
		this.nId = nId;
	}

	/// <summary>
	/// Takes over the fields of the same mail read again.
	/// </summary>
	public void setValue(PostMail mail)
	{
		nId = mail.nId;
		sMailId = mail.sMailId;
		bOpened = mail.bOpened;
		bReceived = mail.bReceived;
		bSelected = mail.bSelected;
		sTitle = mail.sTitle;
		sSenderName = mail.sSenderName;
		sContent = mail.sContent;
		nRemainTime = mail.nRemainTime;
		nOwnDia = mail.nOwnDia;
		nOwnGold = mail.nOwnGold;
		nMagicPowder = mail.nMagicPowder;
		lMailAttachments = mail.lMailAttachments;
	}
}
