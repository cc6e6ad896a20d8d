/*
 * getRandoms draws numbers until it holds all twelve distinct values 1 to 12, using the Hashtable
 * to reject repeats and zero. It then bubble-sorts them ascending, so the result is always 1
 * through 12 in order.
 */
using UnityEngine;
using System.Collections;

public class Randoms : MonoBehaviour {

	// Use this for initialization
	void Start () {
		getRandoms();
	}


	public static int[] getRandoms(){
		
		int need = 12;
		int wordCount = 12; // start from 1
		int[] randomNum = { 1,2,3,4,5,6,7,8,9,10,11,12 };
		int counter = 0;
		Hashtable table = new Hashtable();
		
		System.Random myRandomizer = new System.Random();
		int infi = 0;
		while (table.Count < need)
		{
			// Next(13) yields 0 to 12; zero is skipped.
			int id = myRandomizer.Next(wordCount + 1);
			if (!table.ContainsValue(id) && id != 0)
			{
				table.Add(id, id);
				randomNum[counter] = id;
				counter++;
			}
			infi ++;
		}
		
		//冒泡排序法排序
		int tmp;
		
		
		//从小到大排序
		for (int i = 0; i < randomNum.Length - 1; i++)
		{
			for (counter = 0; counter < randomNum.Length - i - 1; counter++)
			{
				if (randomNum[counter] > randomNum[counter + 1])
				{
					tmp = randomNum[counter];
					randomNum[counter] = randomNum[counter + 1];
					randomNum[counter + 1] = tmp;
				}
			}
			
			
		}
		Debug.Log(randomNum);
		return randomNum;
		
	}

}
