// Stand-in for the NGUI UI toolkit's scroll bar: a progress bar whose value is the scroll position.
public class UIScrollBar : UIProgressBar
{
}
