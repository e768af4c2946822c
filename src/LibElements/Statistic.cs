
/*
 * Plain container for summary figures over a set of values, starting with a zero count and a zero
 * average.
 */
namespace Minenor.LibElements
{
    public class statistic 
    {
        public float average;
	    public float ecartType;
	    public float minimum ;
	    public float maximum ;
	    public int queueLength;

	    public statistic()
	    {
		    queueLength = 0;
            average=0;
		    ecartType=0;
		    // Extremes start inverted: any finite float is at most float.MaxValue and at least
		    // float.MinValue.
		    minimum=float.MaxValue;
		    maximum=float.MinValue;
        
        }
    }
}
