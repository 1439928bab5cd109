/*
 * Holds one piece of text with its rectangle, colour and speed, tagged with a numeric id.
 */
using UnityEngine;

public class TextBullet{
	public string text = string.Empty;
	public Rect position;
	public float speed;
	public Color color;
	public int uid;
	public TextBullet(string text1, Rect position1, Color color1, float speed1 = 80f){
		text = text1;
		position = position1;
		color = color1;
		speed = speed1;
		// Takes the shared counter as uid; once past 2000 the counter drops by 2000, so ids
		// repeat.
		uid = GameStatus.currentTextBulletUid;
		GameStatus.currentTextBulletUid++;
		if(GameStatus.currentTextBulletUid > 2000)GameStatus.currentTextBulletUid -= 2000;
	}
}
