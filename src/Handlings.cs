/*
 * Holds a car's handling upgrade state and moves it up one level per MoveToNextStageOfUpgrade
 * call, using the model's range and upgrade count from CarEfficiencyInfo.
 */
using UnityEngine;

public class Handlings {

    private int handling_upgraded_counter;

    private int handling_limit;
	private int handling_next_limit;
	private int handling_price;
	private float rate_of_price_increment=1.5f;


	public Handlings(int handling_limit,int handling_next_limit,int handling_price,int handling_upgraded_counter){
		this.handling_limit = handling_limit;
		this.handling_next_limit = handling_next_limit;
		this.handling_price = handling_price;
         this.handling_upgraded_counter = handling_upgraded_counter;
	}

	public float Rate_of_price_increment {
		get {
			return rate_of_price_increment;
		}
	}

    public int Handling_upgraded_counter {
        get {
            return handling_upgraded_counter;
        }
    }

    /// <summary>
    /// The step uses integer division, so a range of 45 over 4 upgrades adds 11 each time and drops
    /// the remainder. A price of 150 goes to 225, then to 337 because the cast cuts 337.5 down.
    /// </summary>
    public void MoveToNextStageOfUpgrade(CarEfficiencyInfo cei){
        handling_upgraded_counter++;
        Game.Logging("handling : Current= " + handling_limit +" Next= " + this.handling_next_limit);
		handling_limit = handling_next_limit;
		handling_next_limit += (cei.Handling_max_limit - cei.Handling_initial_limit)/cei.Times_handling_can_upgrade;
		handling_price = (int)(handling_price * rate_of_price_increment);
	}

	public int Handling_limit {
		get {
			return handling_limit;
		}
	}

	public int Handling_next_limit {
		get {
			return handling_next_limit;
		}
	}

	public int Handling_price {
		get {
			return handling_price;
		}
	}
}
