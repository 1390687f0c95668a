/*
 * Shows in its GUIText how far the level at build index 2 has streamed, as a percentage, or a
 * message once it is done.
 */
using UnityEngine;

public class teste : MonoBehaviour 
{
		public float percentageLoaded;
		
		void Update () 
		{
		  	if(Application.GetStreamProgressForLevel(2) == 1)
			{
					GetComponent<GUIText>().text= "Level at index 1 has been fully streamed!";
			}
		  	else
		  	{
		  		// A progress of 0.5 shows as 50.
		  		percentageLoaded = Application.GetStreamProgressForLevel(2) * 100;
			  	GetComponent<GUIText>().text = percentageLoaded.ToString();
			}
		}
}
