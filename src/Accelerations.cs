/*
 * Holds one car's acceleration upgrade state: the current limit, the next limit, the price and how
 * many upgrades are done. It is built from stored values and moved forward one step at a time by
 * MoveToNextStageOfUpgrade, using the model's totals in CarEfficiencyInfo.
 */
using UnityEngine;

public class Accelerations{

    private int acceleration_upgraded_counter;

    private int acceleration_limit;
	private int acceleration_next_limit;
	private int acceleration_price;
	private float rate_of_price_increment = 1.5f;

	public Accelerations(int acceleration_limit,int acceleration_next_limit,int acceleration_price,int acceleration_upgraded_counter){
		this.acceleration_limit = acceleration_limit;
		this.acceleration_next_limit = acceleration_next_limit;
		this.acceleration_price = acceleration_price;
         this.acceleration_upgraded_counter = acceleration_upgraded_counter;
	}

	public float Rate_of_price_increment {
		get {
			return rate_of_price_increment;
		}
	}

    public int Acceleration_upgraded_counter {
        get {
            return acceleration_upgraded_counter;
        }
    }

    public int Acceleration_limit {
		get {
			return acceleration_limit;
		}
	}

	public int Acceleration_next_limit {
		get {
			return acceleration_next_limit;
		}
	}

	public int Acceleration_price {
		get {
			return acceleration_price;
		}
	}

	/// <summary>
	/// The next limit becomes the current one, and the next limit grows by an even share of the
	/// model's range. For example, next 20 with max 50, initial 10 and 4 upgrades makes the current
	/// limit 20 and the next 30. The price goes 100 to 150 to 225. A zero upgrade count throws
	/// DivideByZeroException.
	/// </summary>
	public void MoveToNextStageOfUpgrade(CarEfficiencyInfo cei){
        acceleration_upgraded_counter++;
        Game.Logging("handling : Current= " + acceleration_limit + " Next= " + this.acceleration_limit);
		acceleration_limit = acceleration_next_limit;
		acceleration_next_limit += (cei.Acceleration_max_limit - cei.Acceleration_initial_limit)/cei.Times_acceleration_can_upgrade;
		acceleration_price = (int)(acceleration_price * rate_of_price_increment);
	}
}
