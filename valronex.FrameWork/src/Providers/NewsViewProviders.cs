/*
 * Holds one news article's fields as filled by DataHelper.LoadNewsView, each kept in a private
 * field behind a plain get/set property. Marked serializable, with each property mapped to an XML
 * attribute.
 */
using System;
using System.Xml.Serialization;

namespace valronex.FrameWork.Providers {
	[ Serializable ]
	public class NewsViewProviders {

		private string _newsContent;
		private string _newsTitle;
		private string _newsPublisher;
		private string _newsFrom;
		/// <summary>
		/// A value type, so an unfilled model holds DateTime.MinValue rather than null.
		/// </summary>
		private DateTime _newsPubTime;
		private int _newsTypeID;
		private string _newsTypeName;
		public NewsViewProviders() {
		}

		/// <summary>
		/// The XML attribute names copy the field names with their underscores, so renaming one
		/// changes the serialized form.
		/// </summary>
		[ XmlAttribute( "_newsContent" ) ]
		public string newsContent {
			get { return _newsContent; }
			set { _newsContent = value; }
		}

		[ XmlAttribute( "_newsTitle" ) ]
		public string newsTitle {
			get { return _newsTitle; }
			set { _newsTitle = value; }
		}

		[ XmlAttribute( "_newsPublisher" ) ]
		public string newsPublisher {
			get { return _newsPublisher; }
			set { _newsPublisher = value; }
		}

		[ XmlAttribute( "_newsFrom" ) ]
		public string newsFrom {
			get { return _newsFrom; }
			set { _newsFrom = value; }
		}

		[ XmlAttribute( "_newsPubTime" ) ]
		public DateTime newsPubTime {
			get { return _newsPubTime; }
			set { _newsPubTime = value; }
		}

		[ XmlAttribute( "_newsTypeID" ) ]
		public int newsTypeID {
			get { return _newsTypeID; }
			set { _newsTypeID = value; }
		}

		[ XmlAttribute( "_newsTypeName" ) ]
		public string newsTypeName {
			get { return _newsTypeName; }
			set { _newsTypeName = value; }
		}
        }

}
