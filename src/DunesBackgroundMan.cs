using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DunesBackgroundMan : MonoBehaviour {
	
	//add for the BG elements (background text/structures ,etc.) [start]
	public GameObject Dune;
	public float DunesWidth = 10;

	
	private List<Transform> Dunes; //save all the background text/structures in game.
	private float lastPos;
	
	private List<int>   oldDesert; //save all to be used desert background id
	private List<int>   oldMiddle; //save all to be used middle background id
	private List<int>   oldOutSkirt; //save all to be used outskirt background id
	
	private List<int>   InfoDunes; //save all the background text/structures id in one level.

	private int currentDune; //the background id , the index for the InfoDunes
	//add for the BG elements (background text/structures ,etc.) [end]

	
	private ArrayList DesertRandomIdsArray;
	private ArrayList MiddleRandomIdsArray;
	private ArrayList OutskirtRandomIdsArray;

	private int idDesertArrayIndex;

	private int idMiddleArrayIndex;

	private int idOutskirtArrayIndex;	

	void Awake () {
		oldDesert   = new List<int>();
		oldMiddle   = new List<int>();
		oldOutSkirt = new List<int>();
		InfoDunes   = new List<int>();
	}
	
	public void Setup (List<float> DestPos) {
		
		idDesertArrayIndex   = 0;
		idMiddleArrayIndex   = 0;
		idOutskirtArrayIndex = 0;	
		
		DesertRandomIdsArray   = RandomNumbers(0,  5, 5);
		MiddleRandomIdsArray   = RandomNumbers(6, 12, 5);
		OutskirtRandomIdsArray = RandomNumbers(10,15, 5);
		
		//add for the BG elements (background text/structures ,etc.) [start]
		Dunes   = new List<Transform>();
		lastPos = 0;

		
		int j = 0; //the idex for the StepsArray
		
		for (int i = 0; i < 9; ++i) {
			
			j++;
			int area = 0;
			
			//the desert with random number type desert BG
			if ( j == 1) {
				area = Mathf.FloorToInt(DestPos[j]/61.2f);
			}else {
				area = Mathf.FloorToInt((DestPos[j] - DestPos[j-1])/ 61.2f);
			}
			for (int m = 0; m < area /3 ; m++) {
				AddDune(GetID_Desert());
			}
			
			
			for (int n = 0; n < area / 3 - 1; n++) {
				AddDune(GetID_Middle());
			}
			
			AddDune(GetID_Desert());
			
			AddDune(17);//the desert with statues
			
			for (int outs = 0; outs  < area /3 - 1; outs++) {
				AddDune(GetID_OutSkirt());
			}
			
			
			j++;
			
			int next = Mathf.RoundToInt((DestPos[j] - DestPos[j-1]) / 61.2f);
			for (int m = 0; m < next /3 + 1; m++) {
				AddDune(GetID_OutSkirt());
			}
			
			for (int n = 0; n < next / 3 - 2; n++) {
				AddDune(GetID_Middle());
			}
			
			AddDune(16);//the outskirt with statues
			
			for (int m = 0; m < next /3 ; m++) {
				AddDune(GetID_Desert());
			}

		}
		
		InstantiateNextDune();
		InstantiateNextDune();
		InstantiateNextDune();
		InstantiateNextDune();
		InstantiateNextDune();
		//add for the BG elements (background text/structures ,etc.) [end]
	}
	
	
	//add for the BG elements (background text/structures ,etc.) [start]
	private int GetID_Desert() { //random number method to get desert ID
		if (idDesertArrayIndex > DesertRandomIdsArray.Count - 1) {
			idDesertArrayIndex   = 0;
			DesertRandomIdsArray = RandomNumbers(0,5,5);
		}
		int DesertID = (int)DesertRandomIdsArray[idDesertArrayIndex];

		idDesertArrayIndex++;
		
		return DesertID;
		
	}
	
	private int GetID_Middle() {//random number method to get middle ID
		if (idMiddleArrayIndex > MiddleRandomIdsArray.Count - 1) {
			idMiddleArrayIndex   = 0;
			MiddleRandomIdsArray = RandomNumbers(6,12,5);
		}
		int MiddleID = (int)MiddleRandomIdsArray[idMiddleArrayIndex];
		
		idMiddleArrayIndex++;
		
		return MiddleID;	
		
	}
	
	private int GetID_OutSkirt() {//random number method to get outskirt ID
		if (idOutskirtArrayIndex > OutskirtRandomIdsArray.Count - 1) {
			idOutskirtArrayIndex   = 0;
			OutskirtRandomIdsArray = RandomNumbers(10,15,5);
		}
		int OutSkirtId = (int)OutskirtRandomIdsArray[idOutskirtArrayIndex];
		
		idOutskirtArrayIndex++;
		
		return OutSkirtId;		
	}
	
	
	//it is used by the dunesbackgroundmanager to fill the infodunes. (the BG ID)
	public void AddDune(int idST) { // used by the dunes setup , fill the infodunes with id
		InfoDunes.Add (idST);
	}
	
	private void InstantiateDune(int index) {
		
		GameObject temp = (GameObject)Instantiate (Dune, transform.position + (Vector3.right*lastPos), Quaternion.identity);
		
		lastPos += DunesWidth;
		
		temp.GetComponent<tk2dSprite>().spriteId = InfoDunes[index];
		
		temp.transform.parent = transform;
		
		Dunes.Add (temp.transform);
		
	}


	public  void InstantiateNextDune () { //get the backgound element from the InfoDunes
		InstantiateDune (currentDune);
		currentDune++; //move to the next
	}
	//add for the BG elements (background text/structures ,etc.) [end]
	


	/**
	// 方法功能:得到不重复的随机数序列。
	// 方法参数:iFromNum: 取值下限
	// 方法参数:iToNum: 取值上限
	**/
	public ArrayList RandomNumbers(int iFromNum,int iToNum, int iNumOfItem)  {
		ArrayList result = new ArrayList();
		Random	  ran    = new Random();	
		
		int RandomNumber = Random.Range(iFromNum, iToNum+1);
		result.Add(RandomNumber);
		
		int counter = 0;	
		do {
			RandomNumber = Random.Range(iFromNum, iToNum+1);
			
			if (!result.Contains(RandomNumber)) {
				result.Add(RandomNumber);
			}
			
			counter ++;
		}while (counter <= iNumOfItem);
		
		return result;
	}
	
}
