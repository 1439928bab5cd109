/*
 * Holds one candidate move from a chosen cell to a target cell with a prob score. The comparer
 * orders by prob ascending, so a sort puts the lowest score first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveSolution
{
    public int choosedX;
    public int choosedY;
    public int targetX;
    public int targetY;
    public float prob;
    public MoveSolution(int x1,int y1,int x2,int y2,float prob1)
    {
        choosedX = x1;
        choosedY = y1;
        targetX = x2;
        targetY = y2;
        prob=prob1;
    }
	
	public string OutputStr
	{
		get
		{
			return "(" + choosedX+","+choosedY + ");(" + targetX +","+targetY+");"+prob;
		}
	}
}
public class MoveSolutionComparer: IComparer<MoveSolution> {
	
   public int Compare(MoveSolution x, MoveSolution y) {
	
      return x.prob.CompareTo(y.prob);
   } 
}
