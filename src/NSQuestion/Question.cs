/*
 * Holds one multiple-choice question as seven strings: an id, a statement, four answer texts and
 * the correct value, each read and written through a matching public property with no checks.
 */
using UnityEngine;

namespace NSQuestion {
	public class Question {
		private string questionID;
		private string statement;
		private string AnswerA;
		private string AnswerB;
		private string AnswerC;
		private string AnswerD;
		private string correctValue;

		/// <summary>
		/// Every field starts as an empty string rather than null, so a new Question can be read
		/// before all its properties are set.
		/// </summary>
		public Question() {
			this.questionID = string.Empty;
			this.statement = string.Empty;
			this.AnswerA = string.Empty;
			this.AnswerB = string.Empty;
			this.AnswerC = string.Empty;
			this.AnswerD = string.Empty;
			this.correctValue = string.Empty;
		}

		public string qID {
			get { return this.questionID; }
			set { this.questionID = value; }
		}
		public string qstatement {
			get { return this.statement; }
			set { this.statement = value; }
		}
		public string qAnswerA {
			get { return this.AnswerA; }
			set { this.AnswerA = value; }
		}
		public string qAnswerB {
			get { return this.AnswerB; }
			set { this.AnswerB = value; }
		}
		public string qAnswerC {
			get { return this.AnswerC; }
			set { this.AnswerC = value; }
		}
		public string qAnswerD {
			get { return this.AnswerD; }
			set { this.AnswerD = value; }
		}
		public string qcorrectValue {
			get { return this.correctValue; }
			set { this.correctValue = value; }
		}
	}
}
