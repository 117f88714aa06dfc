/*
 * Holds plain data fields for identity, contact, birth time, events and payment, plus subject and
 * topic records. clsAskQuestion derives from BaseViewModel, and only its name, msg and PaidAmount
 * setters call OnPropertyChanged, each passing its own property name. Its other setters raise
 * nothing. topics extends QuesSubject with house, planet and text fields and can copy itself.
 */
using System;
using System.Collections.Generic;
using torsaTro.Models;
namespace torsaTro_Lordenex.Models
{
	public class clsAskQuestion :BaseViewModel
	{
		public string uid { get; set; }
		public string id { get; set; }
		public string token { get; set; }
		public DateTime dt { get; set; }
		string _name;
		public string name {
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				OnPropertyChanged("name");
		    }
		}
		public int gender { get; set; }
		string _email;
		/// <summary>
		/// Unlike name, this setter calls no OnPropertyChanged, so a change to email is not
		/// announced; phone behaves the same way.
		/// </summary>
		public string email {
			get
			{
				return _email;
			}
			set
			{
				_email = value;
			}
		}
		string _phone;
		public string phone
		{
			get
			{
				return _phone;
			}
			set
			{
				_phone = value;
			}
		}
		public string catid { get; set; }
		public string qid { get; set; }
		string _msg;
		public string msg 
		{
			get
			{
				return _msg;
			}
			set
			{
				_msg = value;
				OnPropertyChanged("msg");
			}
		}
		public string country { get; set; }
		public string place { get; set; }
		public int lang 
		{ 
			get;
			set;
		}
		public int status
		{
			get;
			set;
		}
		//Additional fields
		public DateTime dob { get; set; }
		public TimeSpan tob { get; set; }
		public string appname { get; set; }
		/// <summary>
		/// lstEvents and lstEventsdt have no initializer, so both stay null until a caller assigns
		/// them.
		/// </summary>
		public List<string> lstEvents { get; set; }
		public List<DateTime> lstEventsdt { get; set; }
		double _paidAmount;
		public double PaidAmount {
			get
			{
				return _paidAmount;
			}
			set
			{
				_paidAmount = value;
				OnPropertyChanged("PaidAmount");
			}
		}
		public bool PaymentStatus { get; set; }
		public string paymentrefid { get; set; }
		public string orderid { get; set; }
	}
	public class QuesSubject
	{
		public string sid { get; set; }
		public string subjecteng { get; set; }
	}
	public class topics : QuesSubject
	{
		/// <summary>
		/// MemberwiseClone copies every field, so the copy shares the same string references,
		/// including the inherited sid and subjecteng.
		/// </summary>
		public topics ShallowCopy()
		{
			return (topics)this.MemberwiseClone();
		}
		public string ID { get; set; }
		public string topiceng { get; set; }
		public string positivehouse { get; set; }
		public string negativehouse { get; set; }
		public string supportinghosue { get; set; }
		public string topictexteng { get; set; }
		public string planets { get; set; }
		public string Pl1 { get; set; }
		public string PlHouse1 { get; set; }
		public string PlHouse2 { get; set; }
		public string Pl2 { get; set; }
	}
}
