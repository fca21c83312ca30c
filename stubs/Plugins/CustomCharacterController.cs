// Stand-in for CustomCharacterController (third-party): src only names it in `using CharacterController = CustomCharacterController;` aliases, so it is empty.
public class CustomCharacterController { }
