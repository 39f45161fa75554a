/*
 * Holds one article's display data (body, title, publish time, post ID, comment permission,
 * comment and view counts) as a plain serializable object with a parameterless constructor. Each
 * property only reads or writes its own private field, with no checks or derived values. The
 * XmlAttribute markings make XmlSerializer write every property as an attribute rather than an
 * element. IDbFormater.GetContentView returns this type, so a caller receives all seven values
 * together.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace jalrirel.FrameWork.Providers
{
    /// <summary>
    /// [Serializable] lets runtime serializers copy the private fields; XmlSerializer ignores it
    /// and uses the public properties and their XmlAttribute names instead.
    /// </summary>
    [Serializable]
    public class ContentViewProviders
    {
        private string _Content;
        private string _Title;
        private DateTime _PubTime;
        private int _PostID;
        private bool _AllowComment;
        private int _CommentCount;
        private int _ViewCount;
        public ContentViewProviders() { }
        /// <summary>
        /// The XML name here is _newsContent, not _Content like the pattern of the other
        /// properties, so XML read or written with this class must use that name.
        /// </summary>
        [XmlAttribute("_newsContent")]
        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                _Content = value;
            }
        }
        [XmlAttribute("_Title")]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }
        [XmlAttribute("_PubTime")]
        public DateTime PubTime
        {
            get
            {
                return _PubTime;
            }
            set
            {
                _PubTime = value;
            }
        }
        [XmlAttribute("_PostID")]
        public int PostID
        {
            get
            {
                return _PostID;
            }
            set
            {
                _PostID = value;
            }
        }
        [XmlAttribute("_AllowComment")]
        public bool AllowComment
        {
            get
            {
                return _AllowComment;
            }
            set
            {
                _AllowComment = value;
            }
        }
        [XmlAttribute("_CommentCount")]
        public int CommentCount
        {
            get
            {
                return _CommentCount;
            }
            set
            {
                _CommentCount = value;
            }
        }
        [XmlAttribute("_ViewCount")]
        public int ViewCount
        {
            get
            {
                return _ViewCount;
            }
            set
            {
                _ViewCount = value;
            }
        }
    }
}
