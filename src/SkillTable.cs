public enum SkillTable { None }
