/*
 * Static helpers that turn map cell values into single characters and back, rotate and reverse
 * four-way directions, and convert a pair of points into a direction code and that code back into
 * a unit offset. All direction helpers share one numbering: 1 is +x, 2 is -y, 3 is -x, 4 is +y,
 * and 5 to 8 are the diagonals. With that numbering, DCoef reverses DirectionFromP1ToP2 for unit
 * steps.
 */
using UnityEngine;

public class MyMathf{
	//读取Data中的文本地图元素，反编码
	public static int DecodeMapCell(int a){
		if(a >= 48 && a <= 57){
			a = a - 48;
		}else if(a >= 65 && a <= 90){
			a = a - 55;
		}else if(a >= 97 && a <= 122){
			a = a - 61;
		}else{
			a = 0;
		}
		return a;
	}
	
	//编码为 0-9 A-Z a-z 的格式以存进Data 文本 
	public static int EncodeMapCell(int n){
		if(n >= 0 && n <= 9){
			n += 48;
		}else if(n >= 10 && n <= 35){
			n += 55;			
		}else if(n >= 36 && n <= 61){
			n += 61;
		}else{
			n = 48;
		}
		return n;
	}
	
	//获取右方向
	public static int RightDirection(int currentDirection){
		// Cycles 1 to 4 with 4 wrapping to 1; input is not range-checked, so 0 gives 1.
		int newDirection = currentDirection;
		newDirection++;
		if(newDirection > 4) newDirection = 1;
		return newDirection;		
	}
	//获取左方向
	public static int LeftDirection(int currentDirection){
		// Cycles 4 down to 1 with 1 wrapping to 4.
		int newDirection = currentDirection;
		newDirection--;
		if(newDirection < 1) newDirection = 4;
		return newDirection;		
	}
	//获取反方向
	public static int BackDirection(int currentDirection){
		// Pairs 1 with 3 and 2 with 4; diagonal or unknown codes give 0.
		switch(currentDirection){
		case 1:
			return 3;
		case 2:
			return 4;
		case 3:
			return 1;
		case 4:
			return 2;
		default:
			return 0;
		}
	}
	
	//数字比较
	public static bool NumberCompare(int compareType, float a, float b){
		// compareType 1 tests a > b, -1 tests a < b, and any other value returns true.
		if(compareType == 1){
			if(a > b){
				return true;
			}else{
				return false;
			}
		}else if(compareType == -1){
			if(a < b){
				return true;
			}else{
				return false;
			}
		}else{
			return true;
		}
	}
	//返回p1到p2点的方向
	public static int DirectionFromP1ToP2(Vector2 p1, Vector2 p2){
		// Rounding first means points that round to equal integers give 0; only the signs of the
		// differences count, so (0,0) to (3,1) gives 5.
		int x1 = Mathf.RoundToInt(p1.x);
		int x2 = Mathf.RoundToInt(p2.x);
		int y1 = Mathf.RoundToInt(p1.y);
		int y2 = Mathf.RoundToInt(p2.y);
		if(x1 == x2 && y1 == y2) return (0);
		if(x2 == x1){
			if(y2 > y1){
				return(4);
			}else{
				return(2);
			}
		}else if(x2 > x1){
			if(y2 == y1){
				return(1);
			}else{
				if(y2 > y1){
					return(5);
				}else{
					return(6);
				}
			}
		}else{
			if(y2 == y1){
				return(3);
			}else{
				if(y2 > y1){
					return(8);
				}else{
					return(7);
				}
			}
		}
	}
	/// <summary>
	/// Unknown codes, including 0, give a zero offset.
	/// </summary>
	public static Vector2 DCoef(int direction){
		switch(direction){
		case 1:
			return (new Vector2(1, 0));
		case 2:
			return (new Vector2(0, -1));
		case 3:
			return (new Vector2(-1, 0));
		case 4:
			return (new Vector2(0, 1));
		case 5:
			return (new Vector2(1, 1));
		case 6:
			return (new Vector2(1, -1));
		case 7:
			return (new Vector2(-1, -1));
		case 8:
			return (new Vector2(-1, 1));
		default:
			return (new Vector2(0, 0));
		}
	}

	public static int DoCalc(float a, float b, int ope){
		//+, -, *, /
		int result = 0;
		// ope 1-4 picks +, -, *, / and the result is rounded; any other ope returns 0.
		switch(ope){
		case 1:
			result = Mathf.RoundToInt(a + b);
			break;
		case 2:
			result = Mathf.RoundToInt(a - b);
			break;
		case 3:
			result = Mathf.RoundToInt(a * b);
			break;
		case 4:
			result = Mathf.RoundToInt(a / b);
			break;
		}
		return result;
	}
}
