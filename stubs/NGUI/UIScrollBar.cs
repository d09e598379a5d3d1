// Stand-in for NGUI's UIScrollBar: the progress bar a scroll view reads and moves.
public class UIScrollBar : UIProgressBar
{
}
