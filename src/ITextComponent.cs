/// <summary>
/// Settable text that Cloud.Display looks up as a component; TextComponent implements it.
/// </summary>
public interface ITextComponent
{
	string text { get; set; }
}
