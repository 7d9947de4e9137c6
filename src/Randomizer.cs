/*
 * Draws random integers from an inclusive range in three ways: without repeats until the range is
 * used up, with repeats allowed, or only avoiding the previous value. asked records every value
 * handed out in no-repeat mode, and nrLeft counts the values still unused. reset clears both so a
 * fresh round can begin. A static helper turns a float into a fixed-point integer through its text
 * form.
 */
using System.Collections;
using UnityEngine;

public class Randomizer {

    private int min;
    private int max;
    private int _nrLeft;
    /// <summary>
    /// Sentinel meaning no value has been drawn yet; while it holds, getSemi skips its repeat
    /// check.
    /// </summary>
    private int _lastNumber = -999999;
	public ArrayList asked = new ArrayList();

	public Randomizer(int _min, int _max){
		min = _min;
		max = _max;	
		// Count of integers in the inclusive range, e.g. 1 to 8 gives 8; Abs keeps it positive if
		// min exceeds max.
		_nrLeft = Mathf.Abs(max-min)+1;
	}

	public Randomizer(NumberRange range){
		min = range.min;
		max = range.max;
		_nrLeft = Mathf.Abs(max-min)+1;
	}

	public int minimum {
		get{
			return min;
		}
	}

	public int maximum {
		get{
			return max;
		}
	}

	public int nrLeft {
		get{
			return _nrLeft;
		}
	}

	public int lastNumber {
		get{
			return _lastNumber;
		}
	}

	public int getRandom(){
		if(_nrLeft>0){
			int _r = randomNr(min,max);
			// Redraws until the value is not in asked, so each value appears once per round; after
			// the last one, the next call throws.
			_r = checkIfRandom(_r, asked);
			asked.Add(_r);
			_lastNumber = _r;
			_nrLeft--;
			return _r;
		}
		throw new System.Exception("You have generated all numbers between min and max, call reset if you want to begin again."+ "(" + min.ToString() + "," + max.ToString() +")");
	}

	public int getRandom(bool dontCheck){
		// With dontCheck true the draw is neither recorded nor counted, so this path never throws.
		if(_nrLeft>0 || dontCheck){
			int _r = randomNr(min,max);

			if(!dontCheck){
				_r = checkIfRandom(_r, asked);
				asked.Add(_r);
				_nrLeft--;
			}
			_lastNumber = _r;
			return _r;
		}
		throw new System.Exception("You have generated all numbers between min and max, call reset if you want to begin again.");
	}

    public int getSemi()
    {
        int _r = randomNr(min, max);

        // A range of one value has nothing else to draw, so it repeats.
        if (_lastNumber != -999999 && min != max)
        {
            while (_r == _lastNumber)
            {
                _r = randomNr(min, max);
            }
        }
        _lastNumber = _r;
        return _r;
    }
	
    public void reset()
    {
		asked = new ArrayList();
		_nrLeft = Mathf.Abs(max-min)+1;
	}

    private int checkIfRandom(int toCheck, ArrayList drawn)
    {
		if(drawn.Count==0)
				return toCheck;
		while(drawn.LastIndexOf(toCheck)!=-1)
			toCheck = randomNr(min,max);
		return toCheck;
	}

	protected int randomNr (int Lowerbound, int Upperbound){  
		float range;
		float theResult; 
		range = Mathf.Abs((float)Upperbound - Lowerbound);
		// Scales a uniform float across one more than the range and floors it, so each value gets an
		// equal share, e.g. 1 to 8 with Random.value 0.6 gives 5.8, which becomes 5.
		theResult  =((range + 1) * Random.value) + Mathf.Min(Lowerbound, Upperbound);
		theResult  = Mathf.Min(Mathf.Floor(theResult ), Mathf.Max(Lowerbound, Upperbound)); 
		return((int)theResult);
	}

    public static int normalizeFloat(float initialValue, int decimals)
    {
        // Splits the text at '.', e.g. 3.14159 with decimals 2 keeps "14" and returns 314, while
        // 2.5 with decimals 3 pads to "500" and returns 2500.
        string[] parts = initialValue.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');        
        int nrDecimals;
        try
        {
            nrDecimals = parts[1].Length;
        }
        catch
        {
            // A whole number has no second part, so the index throws and "0" is used instead,
            // making 7 with decimals 2 return 700.
            nrDecimals = 1;
            parts = new string[2] { parts[0], "0" };
        }
        if (nrDecimals == decimals)        
            return int.Parse(parts[0] + parts[1]);        
        if (nrDecimals < decimals)
        {
            while (nrDecimals < decimals)
            {
                parts[1] += "0";
                nrDecimals++;
            }
        }
        else
        {
            nrDecimals = decimals;
            parts[1] = parts[1].Substring(0, nrDecimals);
        }
        return int.Parse(parts[0] + parts[1]);
    }
}
