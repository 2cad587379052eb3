-- The quiz database iNetwork.mdb: its topics, and the questions of each topic. IDs are numbered by the database.
CREATE TABLE QuizTopic (
	ID INTEGER PRIMARY KEY AUTOINCREMENT,
	Title TEXT,
	RelatedChapters TEXT,
	Description TEXT
);
CREATE TABLE QuizQuestion (
	ID INTEGER PRIMARY KEY AUTOINCREMENT,
	TopicID INTEGER,
	QuestionText TEXT,
	QuestionImage TEXT,
	AnswerText TEXT
);
