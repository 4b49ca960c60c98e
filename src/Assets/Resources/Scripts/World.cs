/*
 * Spawns obstacles and flower bonuses at x = 4 on random timers, hands them to GameLayer for
 * scrolling, and culls those past the left edge. Update adds the frame time to both timers. When a
 * timer passes its drawn wait, it spawns an object, resets the timer to zero and draws a new wait.
 */
using System;
using System.Linq;
using UnityEngine;

public class World : MonoBehaviour
{
	public GameLayer gameLayer;
	
	public Obstacle[] obstacles;
	
	public Obstacle bonus;
	
	public float timeBetweenObstacles;
	
	public float timeBetweenBonuses;
	
	private float _timeFromPreviousObstacle;
	
	private float _timeToNextObstacle;
	
	private float _timeFromPreviousBonus;
	
	private float _timeToNextBonus;
	
	private System.Random _uniformRand;
	
	/// <summary>
	/// Resolves to the project's Random class, not UnityEngine.Random; its NextFloat gives values
	/// from about 0.5 to 0.84.
	/// </summary>
	private Random _normalRand;

	void Start ()
	{
		_uniformRand = new System.Random();
		
		_normalRand = new Random();
		
		_timeToNextObstacle = GetNewTimeToNextObstacle();
		
		_timeToNextBonus = GetNewTimeToNextBonus();
	}
	
	private void UpdateGameLayer()
	{
		AddNewObstacles();
		
		AddBonus();
		
		RemoveUnseenObstacles();
	}
	
	private Obstacle InstatiateRandomObstacle()
	{
		var obstacleToInstatiate = this.obstacles[_uniformRand.Next(this.obstacles.Length)];
		
		var newObstacleObject = (GameObject)Instantiate(
								obstacleToInstatiate.gameObject, 
								new Vector3(4, -0.2f, 0),
								Quaternion.identity);
		return newObstacleObject.GetComponent<Obstacle>();
	}
	
	private Obstacle InstatiateBonus()
	{
		var newObstacleObject = (GameObject)Instantiate(
			                        bonus.gameObject, 
			                        new Vector3(4, -0.2f, 0), 
			                        Quaternion.identity);			                        

        return newObstacleObject.GetComponent<Obstacle>();
	}
	
	private void AddBonus ()
	{
        if (_timeFromPreviousBonus > this._timeToNextBonus)
        {
            var newObstacle = InstatiateBonus();
		
		    gameLayer.AddObstacle(newObstacle);
    		
		    this._timeFromPreviousBonus = 0;
		    
		    this._timeToNextBonus = GetNewTimeToNextBonus();
        }
	}
	
	private void AddNewObstacles()
	{	
        if (_timeFromPreviousObstacle > _timeToNextObstacle)
        {
		    var newObstacle = InstatiateRandomObstacle();
		
		    gameLayer.AddObstacle(newObstacle);
        	
		    _timeFromPreviousObstacle = 0;
		    
		    _timeToNextObstacle = GetNewTimeToNextObstacle();
        }
	}
    
	private float GetNewTimeToNextBonus()
    {
        var del = timeBetweenBonuses / 2;
       
        // The wait is a whole number below ceil(half), plus half times NextFloat. For
        // timeBetweenBonuses 3, half is 1.5 and the integer is 0 or 1, so the wait is about 0.75
        // to 2.26 s. A setting of 0 gives a wait of 0, which means one spawn every frame.
        return (_uniformRand.Next(0, (int)Math.Ceiling(del))
            + del * _normalRand.NextFloat());
    }
    
    private float GetNewTimeToNextObstacle ()
    {
        var del = timeBetweenObstacles / 2;
       
        return (_uniformRand.Next(0, (int)Math.Ceiling(del))
            + del * _normalRand.NextFloat());
   }
	
	private void RemoveUnseenObstacles()
	{
		// The list is copied to an array because RemoveObstacle removes items from the list being
		// walked.
		var obstacles = gameLayer.obstacles.ToArray();
		foreach (var obstacle in obstacles)
		{
			if(ObstacleIsUnseen(obstacle))
			{
				gameLayer.RemoveObstacle(obstacle);
			}
		}
	}
	
	private bool ObstacleIsUnseen(Obstacle o)
	{
		if (o != null)
		{
			var position = o.transform.position;
			// An obstacle is unseen once its right edge (centre plus half the x scale) is left of
			// -4. That also puts it past GameLayer's -3.5 effect line.
			return position.x + o.transform.localScale.x / 2 < -4;
		}
		else
		{
			return true;
		}
	}
	
	private void Update()
	{
		_timeFromPreviousObstacle += Time.deltaTime;
		
		_timeFromPreviousBonus += Time.deltaTime;
		
		UpdateGameLayer();
	}
}
