/*
 * Builds a level: a floor area ringed by outer walls, then inner walls, food, enemies and the
 * exit, all parented under the scene object named Maps. SetScene runs the steps in order and looks
 * up that parent first. Items draw their cells from listGrid without replacement, so no two items
 * share a cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapController : MonoBehaviour
{
    Transform mapTf;
    int row = 6;
    int column = 10;
    public GameObject wallOutItem;
    public GameObject floorItem;
    List<Vector2> listGrid = new List<Vector2>();

    int wallMin = 5, wallMax = 10;
    public GameObject[] wallArray;
    int foodMin = 1, foodMax = 4;
    public GameObject[] foodArray;
    public GameObject[] enemyArray;
    public GameObject exit;

    void CreateMap()
    {
        // The loops run from -1 to row and from -1 to column, which adds a border ring around the
        // 6 × 10 floor: 8 × 12 = 96 tiles in all.
        for (int i = -1; i < row+1; i++)
        {
            for (int j = -1; j < column+1; j++)
            {
                if (i == -1 || i == row ||j==-1||j==column)
                {
                    Instantiate(wallOutItem, new Vector3(i, j, 0),Quaternion.identity,mapTf);
                }
                else
                {
                    Instantiate(floorItem, new Vector3(i, j, 0), Quaternion.identity, mapTf);
                }

            }
        }
    }

    void CreateGrid()
    {
        listGrid.Clear();
        // Only cells 1..row-2 by 1..column-2 (4 × 8 = 32) can hold items, which keeps the outer
        // ring of floor free, including the exit cell.
        for (int i = 1; i < row-1; i++)
        {
            for (int j = 1; j < column-1; j++)
            {
                listGrid.Add(new Vector2(i, j));
            }
        }
    }

    Vector2 GetRandomGrid()
    {
        int num = Random.Range(0,listGrid.Count);
        Vector2 grid = listGrid[num];
        listGrid.RemoveAt(num);
        return grid;
    }

    void CreateItem(GameObject[] tempArray,int min,int max)
    {
        // The upper bound is exclusive, so this places 5 to 9 walls and 1 to 3 food items.
        int num = Random.Range(min,max);
        for (int i = 0; i < num; i++)
        {
            Vector2 grid = GetRandomGrid();
            Instantiate(tempArray[Random.Range(0,tempArray.Length)],grid,Quaternion.identity,mapTf);
        }
    }

    public void SetScene()
    {
        mapTf = GameObject.Find("Maps").GetComponent<Transform>();

        CreateMap();
        CreateGrid();

        CreateItem(wallArray,wallMin,wallMax);
        CreateItem(foodArray,foodMin,foodMax);
        // The enemy count is floor(log2 day), and Random.Range(num, num) returns num: day 1 gives
        // 0 enemies, day 4 gives 2 and day 8 gives 3.
        int num = (int)Mathf.Log(GameManager.Instance.GetDay(), 2);
        CreateItem(enemyArray, num, num);//生成敌人
        Instantiate(exit,new Vector2(row-1,column-1),Quaternion.identity,mapTf);
    }
}
