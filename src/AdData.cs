/// <summary>
/// Holds an ad's image URL, target URL and display duration in seconds; new instances start with
/// empty URLs and five seconds.
/// </summary>
public class AdData
{
	private string urlImg  ;
	private string urlAd   ;
	private int    iDuration_Sec;
	
	public AdData()
	{
		ImageURL     = string.Empty;
		AdURL        = string.Empty;
		Duration_Sec = 5; 
	}

	public string ImageURL    { get {return urlImg;   } set {urlImg    = value;} }
	public string AdURL       { get {return urlAd;    } set {urlAd     = value;} }
	/// <summary>
	/// The setter accepts any int, including zero or negative values.
	/// </summary>
	public int    Duration_Sec{ get {return iDuration_Sec;} set {iDuration_Sec = value;} }
		
}
