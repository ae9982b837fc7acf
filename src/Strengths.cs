/*
 * Keeps a car's strength value next to its strength upgrade track: current and next limit, price
 * and count. Only the track moves when the car is upgraded.
 */
using UnityEngine;

public class Strengths {

	public Strengths(int strength_value,int strength_limit,int strength_next_limit,int strength_price,int strength_upgraded_counter){
		this.strength_value = strength_value;
		this.strength_limit = strength_limit;
		this.strength_next_limit = strength_next_limit;
		this.strength_price = strength_price;
        this.strength_upgraded_counter = strength_upgraded_counter;
    }

    private int strength_upgraded_counter;

    private int strength_value;
	private int strength_limit;
	private int strength_next_limit;
	private int strength_price;
	private float rate_of_price_increment=1.5f;

	public float Rate_of_price_increment {
		get {
			return rate_of_price_increment;
		}
	}

    public int Strength_upgraded_counter {
        get {
            return strength_upgraded_counter;
        }
    }

    /// <summary>
    /// For example, limit 30, next 45, max 90, initial 30 and 4 upgrades give a step of 15, so the
    /// limit becomes 45 and the next 60, and a price of 80 becomes 120. Strength_value stays the
    /// same. A zero upgrade count in CarEfficiencyInfo throws DivideByZeroException.
    /// </summary>
    public void MoveToNextStageOfUpgrade(CarEfficiencyInfo cei){
        strength_upgraded_counter++;
        Game.Logging ("strength upgrade : Current= " + strength_limit + " Next= " + strength_next_limit);
		strength_limit = strength_next_limit;
		strength_next_limit += (cei.Strength_max_limit - cei.Strength_initial_limit)/cei.Times_strength_can_upgrade;
		strength_price = (int)(strength_price * rate_of_price_increment);
	}

	public int Strength_value {
		get {
			return strength_value;
		}
	}

	public int Strength_limit {
		get {
			return strength_limit;
		}
	}

	public int Strength_next_limit {
		get {
			return strength_next_limit;
		}
	}

	public int Strength_price {
		get {
			return strength_price;
		}
	}
}
