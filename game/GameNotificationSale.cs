/*
 * Schedules a sale notification while sale conditions are met. It fires a number of days ahead,
 * picked at random by weight from the inspector options, at a fixed hour that differs on weekends.
 * Each option's weight is recomputed on every read from the date that option would land on.
 */
using UnityEngine;
using System;

public class GameNotificationSale : GameNotificationBase
{
    [Serializable]
    private class SaleNotificationFireTimeData : IWeightedObject
    {
        public int Days {
            get { return m_days; }
        }

        /// <summary>
        /// A landing date on a weekend scales the weight and rounds up: weight 3 with multiplier
        /// 1.5 gives 5.
        /// </summary>
        public int Weight {
            get {
                DateTime future_date = DateTime.Now.Add(TimeSpan.FromDays(Days)).ToLocalTime();
                if (future_date.DayOfWeek == DayOfWeek.Saturday || future_date.DayOfWeek == DayOfWeek.Sunday) {
                    return Mathf.CeilToInt(m_weight * m_weekend_weight_multiplier);
                }

                return m_weight;
            }
        }

        #region SERIALIZED_DATA
        [SerializeField] private int m_days = 0;
        [SerializeField] private int m_weight = 0;
        [SerializeField] private float m_weekend_weight_multiplier = 0.0f;
        #endregion
    }

    public override NotificationType NotificationType {
        get { return NotificationType.Sale; }
    }

    public override bool Schedulable {
        get { return SaleCurrencyPremiumBase.are_sale_conditions_met(); }
    }

    public override DateTime OriginalFireTime {
        get {
            // Picks at random again on every read, so two reads can give different dates; minutes
            // and seconds are zeroed.
            DateTime future_date = DateTime.Now.Add(TimeSpan.FromDays(WeightedObjectHelper.get_random_object(m_fire_time_data).Days)).ToLocalTime();
            int hour = future_date.DayOfWeek == DayOfWeek.Saturday || future_date.DayOfWeek == DayOfWeek.Sunday ? m_fire_time_weekend_hour : m_fire_time_weekday_hour;
            return new DateTime(future_date.Year, future_date.Month, future_date.Day, hour, 0, 0, 0, future_date.Kind);
        }
    }

    #region SERIALIZED_DATA
    [SerializeField] private int m_fire_time_weekday_hour = 0;
    [SerializeField] private int m_fire_time_weekend_hour = 0;
    [SerializeField] private SaleNotificationFireTimeData[] m_fire_time_data = null;
    #endregion
}
