using Data.Person.Info;

namespace Logic.Persons
{
	public class PersonTrainerClient : PersonVisitor, IPersonTrainerClientInfo
	{
	}
}
